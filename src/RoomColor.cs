using UnityEngine;

/// <summary>
/// Sets the room sprite from the level: level 1 always uses the first sprite.
/// </summary>
public class RoomColor : MonoBehaviour
{

    public Sprite[] spriteColor;

    public int roomcolor;

    // Use this for initialization
    void Start ()
    {
        RoomSprite();
    }
	
	void RoomSprite()
    {
        if(MapGenerator.Level == 1)
        {
            GetComponent<SpriteRenderer>().sprite = spriteColor[0];
            return;
        }
        // levelColor must be a valid index into spriteColor.
        GetComponent<SpriteRenderer>().sprite = spriteColor[MapGenerator.levelColor];
    }
    // Update is called once per frame
    void Update () {
	}
}
