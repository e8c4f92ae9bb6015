using UnityEngine;

public class StartSelect : MonoBehaviour
{
    public GameObject[] rooms;
    // Start is called before the first frame update
    void Start()
    {
        // The upper bound of the int Random.Range is exclusive, so any room can be picked. rooms
        // must not be empty.
        rooms[Random.Range(0, rooms.Length)].SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
