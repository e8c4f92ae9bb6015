using UnityEngine;

public class StartRoom : MonoBehaviour
{
    public SoundManager sound;
    // Start is called before the first frame update
    void Start()
    {
        // The scene needs an object named "SoundManager". Entering the start room switches to the
        // quiet track.
        sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();
        sound.OnQuiet();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
