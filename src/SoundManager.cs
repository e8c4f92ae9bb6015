/*
 * Plays one music track at a time on this object's AudioSource, with each On* method stopping the
 * current sound before starting its clip. Update follows the music volume setting and pauses or
 * resumes with PauseMenu.paused every frame.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    AudioSource source;
    public AudioClip TitleTrack;
    public AudioClip QuietTrack;
    public AudioClip IntenseTrack;
    public AudioClip DeathTrack;
    public AudioClip gameOverTrack;

    void Awake()
    {
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        source.volume = SettingManager.musicChange;
        // Pause and UnPause are called every frame to match the flag, not only when it changes.
        if (PauseMenu.paused)
        {
            source.Pause();
        }
        if(!PauseMenu.paused)
        {
            source.UnPause();
        }
        
    }

    public void OnMainMenu()
    {
        source.Stop();
        source.PlayOneShot(TitleTrack);
    }

    public void OnQuiet()
    {
        source.Stop();
        source.PlayOneShot(QuietTrack);
    }

    public void OnIntense()
    {
        source.Stop();
        source.PlayOneShot(IntenseTrack);
    }

    public void OnDeath()
    {
        source.Stop();
        source.PlayOneShot(DeathTrack);
    }

    public void OnGameOver()
    {
        source.Stop();
        source.PlayOneShot(gameOverTrack);
    }
}
