using UnityEngine;

public class Slime : MonoBehaviour
{
    public Enemy enemy;
    public float speed = 1f;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(enemy.health > 0f)
        {
            // Scale pulses between 3 and 3.25. One full cycle takes 0.5 × speed seconds, so 0.5 s
            // at speed 1. The pulse stops once health reaches 0.
            transform.localScale = new Vector3(3 + Mathf.PingPong(Time.time / speed, .25f), 3 + Mathf.PingPong(Time.time / speed, .25f), transform.localScale.z);
        }
        
    }
}
