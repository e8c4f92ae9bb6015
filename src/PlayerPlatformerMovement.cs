/*
 * Moves a side-on character by writing the Rigidbody2D velocity directly each frame. Holding A or
 * D ramps one shared speed value, releasing either key resets it, and Jump lifts only after
 * touching a Ground-tagged collider.
 */
using UnityEngine;

public class PlayerPlatformerMovement : MonoBehaviour {

    GameObject player;
    private bool grounded;
    Animator anim;
    public float initialVelocity;
    public float currentVelocity;
    public float speed = 10.0f;
    public float jumpHeight = 2.0f;
    public float jumpSpeed = 2;
    private bool isRight = true;
    public float finalVelocity = 500;
    public float AccelerationRate = 10f;
    public float decelerationRate = 50f;


    // Use this for initialization
    void Start () {
		
	}

    /// <summary>
    /// grounded is set on any contact with Ground and cleared only by a jump.
    /// </summary>
    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "Ground")
        {
            grounded = true;
        }
    }

    void FixedUpdate()
    {
    

    }

    void Flip()
    {
        //is right = flip ( toggle value, true =false, false = true )

        isRight = !isRight;

        // Negating the x scale mirrors the sprite and any child objects.
        Vector3 Scaler = transform.localScale;
        Scaler.x *= -1;
        transform.localScale = Scaler;
    }
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKey("d"))
        {
            // Speed grows by AccelerationRate per second held; e.g. at 10 for 0.5 s it adds 5, and
            // the clamp below caps it at finalVelocity.
            currentVelocity = currentVelocity + (AccelerationRate * Time.deltaTime);
            GetComponent<Rigidbody2D>().velocity = new Vector2(currentVelocity, GetComponent<Rigidbody2D>().velocity.y);
        }
        if (Input.GetKeyUp("d"))
        {
            currentVelocity = 0;
        }

        if (Input.GetKey("a"))
        {
            currentVelocity = currentVelocity + (AccelerationRate * Time.deltaTime);
            GetComponent<Rigidbody2D>().velocity = new Vector2(-currentVelocity, GetComponent<Rigidbody2D>().velocity.y);
        }

        if (Input.GetKeyUp("a"))
        {
            currentVelocity = 0;
        }

        // The lower bound also applies after release, so the next press starts from
        // initialVelocity rather than 0.
        currentVelocity = Mathf.Clamp(currentVelocity, initialVelocity, finalVelocity);

        if (Input.GetButtonDown("Jump"))
        {
            
            Debug.Log("grounded: " + grounded);
            if (grounded == true)
            {
                // Replaces the whole velocity, so horizontal motion stops; with the defaults it is
                // (0, 2) * 2 = (0, 4).
                GetComponent<Rigidbody2D>().velocity = new Vector2(0, jumpHeight) * jumpSpeed;
                grounded = false;
            }
        }
    }
}
