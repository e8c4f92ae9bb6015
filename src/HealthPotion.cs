using UnityEngine;

/// <summary>
/// Empty behaviour; the potion has no logic of its own here.
/// </summary>
public class HealthPotion : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
