using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Volume settings from the two option sliders. The statics stay at full volume until a slider
/// moves, and every AudioSource reads them each frame.
/// </summary>
public class SettingManager : MonoBehaviour
{
    public static float musicChange = 1f;
    public static float sfxChange = 1f;
    public Slider musicSlider;
    public Slider sfxSlider;

    void Start()
    {
        // A scene's sliders open at the current volumes.
        musicSlider.value = musicChange;
        sfxSlider.value = sfxChange;
    }

    void Update()
    {
        musicChange = musicSlider.value;
        sfxChange = sfxSlider.value;
    }
}
