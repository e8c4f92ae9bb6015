/*
 * Pulls the parent object toward the player while the player is inside this trigger.
 * Vector2.MoveTowards moves it 0.8 units per second and never past the player. Update finds the
 * player by name again whenever the reference is null.
 */
using UnityEngine;

public class magnet : MonoBehaviour
{
    public GameObject parent;
    public GameObject player;
    /// <summary>
    /// Set on Player enter and cleared on Player exit; other colliders leave it unchanged.
    /// </summary>
    private bool isInRange;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        { 
            isInRange = true;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        
        if (other.gameObject.tag == "Player")
        {
            isInRange = false;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (isInRange)
        {
            // The step scales with deltaTime, so the pull speed does not depend on frame rate.
            parent.transform.position = Vector2.MoveTowards(parent.transform.position, player.transform.position, 0.8f * Time.deltaTime);
        }
        if(player == null)
        {
            player = GameObject.Find("Player");
        }
    }
}
