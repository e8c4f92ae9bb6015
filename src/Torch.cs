using UnityEngine;

public class Torch : MonoBehaviour
{
    SpriteRenderer torch;
    // Start is called before the first frame update
    void Start()
    {
        torch = GetComponent<SpriteRenderer>();
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // While a "Sort"-tagged collider overlaps, order 3 draws the torch below sprites of higher
        // order. On exit, order 6 lifts it back above them.
        if(other.gameObject.tag == "Sort")
        {
            torch.sortingOrder = 3;
        }
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        if (other.gameObject.tag == "Sort")
        {
            torch.sortingOrder = 6;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
