/*
 * Lights a torch the first time the player touches it. The light starts off; the first Player
 * contact turns it on, sets the animator's IsOn flag and plays a sound, and doOnce ignores later
 * contacts.
 */
using UnityEngine;

public class StartTorch : MonoBehaviour
{
    AudioSource source;
    public AudioClip hit;
    Animator anim;
    bool doOnce;
    
    public Light light;
    // Start is called before the first frame update
    void Start()
    {
        light.enabled = false;
        source = GetComponent<AudioSource>();
        anim = GetComponent<Animator>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "Player" && !doOnce)
        {
            Debug.Log("Hit");

            light.enabled = true;
            anim.SetBool("IsOn", true);

            source.PlayOneShot(hit);
            doOnce = true;

        }
    }

    // Update is called once per frame
    void Update()
    {
        // Volume follows the sound effects setting every frame.
        source.volume = SettingManager.sfxChange;
        
    }

    
}
