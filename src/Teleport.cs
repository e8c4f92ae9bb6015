/*
 * Moves the player through a trigger. On Player contact it starts the RoomTransition animation,
 * places the player at this object's first child and moves BackgroundCover to the second child's
 * position. Leaving the trigger resets the animation, and Update finds the player again if the
 * reference is null.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    Animator anim;
    public GameObject transition;
    public GameObject camera;
    public GameObject player;
    public GameObject cover;
    public Transform tpPoint;
    public Transform centre;
    private float currentTime;
    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.Find("Player");
        camera = GameObject.Find("Main Camera");
        cover = GameObject.Find("BackgroundCover");
        transition = GameObject.Find("RoomTransition");
        anim = transition.GetComponent<Animator>();
        
    }
    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.tag == "Player")
        {
            anim.SetInteger("State", 1);
            // The object needs at least two children: child 0 is where the player lands and child
            // 1 is where the cover goes.
            tpPoint = gameObject.transform.GetChild(0);
            centre = gameObject.transform.GetChild(1);
            player.transform.position = tpPoint.transform.position;
            if (cover != null)
            {
                // The cover keeps a z of -10 whatever the z of the centre child.
                cover.transform.position = new Vector3(centre.transform.position.x, centre.transform.position.y, -10);
            }
        }
    }
    private void OnTriggerExit2D(Collider2D other)
    {
        // No tag check here, so any collider leaving the trigger resets the transition to State 0.
        anim.SetInteger("State", 0);
    }

    // Update is called once per frame
    void Update()
    {
        if(player == null)
        {
            player = GameObject.Find("Player");
        }
        
    }
}
