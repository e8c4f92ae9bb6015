/*
 * Builds each level from room prefabs on a grid 10 units apart. Start places a fixed first room,
 * then adds rooms with Instance. For several rooms it reads back the prefab index from the
 * object's name to decide which neighbours to add. ExitLevel and AddChest then pick two different
 * rooms built from prefab 0 for the exit and the chest, and Room puts a RoomGen in every other
 * spawned room. These steps share roomSpawned, room and roomNumber, so they must run in the order
 * Start calls them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MapGenerator : MonoBehaviour {

    public GameObject[] roomPrefabs;  //INstance of room objects
    public GameObject[] roomSpawned;  //Instance of room you hve spawned
    public GameObject chest;          //Chest Prefab
    public GameObject Exit;           //Exit Prefab
    public GameObject RoomGen;        //Instance of Room Gen Prefab
    public GameObject canvas;         //AWake Canvas after you level up
    private bool southDoor;           //Door on the South
    private bool westDoor;            //Door on the West
    private int roomAmount;           //Amount of room in the level
    private int exitRoom;             //Exit room
    private int chestRoom;            //Room with the chest in it
    private int roomNumber = 1;
    private int room = 1;
    public Text levelNum;             //Level number
    public static bool Gameover;      //Gameover Scene
    public GameObject NPC;            //Shop keeper in tutorial level only
    private int RNG;                  //Random Number Generator
    /// <summary>
    /// Raised by NextLevel when the player leaves a level and set back to 0 when quitting from the
    /// pause menu.
    /// </summary>
    public static int Level = 0;      //Level #
    private int roomInc;              //Room increment
    private bool hasExit = false;     //If the level has an exit
    private int exitNum;              //Exit Room
    private bool hasChest = false;    //If the level has a chest
    private int chestNum;             //Room with the chest
    public GameObject shop;           //Instatiate the shop in a level
    public static int levelColor;     //Level color
    /// <summary>
    /// Static and not reset here, so it keeps rising each time level 2 or 4 starts.
    /// </summary>
    public static int levelBuff;      //Level buff
    public SoundManager sound; 

    void Awake()
    {
    }

    /// <summary>
    /// Unity calls this after a scene load; the shopkeeper shows only on level 1.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if (Level == 1)
        {
            NPC.SetActive(true);
        }
        else
        {
            NPC.SetActive(false);
        }
    }

	// Use this for initialization
	void Start () {
        
        // Int Random.Range excludes the upper bound, so this gives 0 to 6.
        levelColor = Random.Range(0, 7);

        sound = GameObject.Find("SoundManager").GetComponent<SoundManager>();

        sound.OnIntense(); 

        if (Level == 2 || Level == 4)
        {
            Instantiate(shop, new Vector3(0.11f, 0.42f, 0), Quaternion.identity);
        }

        if (Level == 2 || Level == 4)
        {
            levelBuff += 1; 
        }

        //Instances first room 
        roomSpawned[0] = Instantiate(roomPrefabs[1], new Vector3(0, 0, 0), Quaternion.Euler(0, 0, -90));
        // Its name has no prefab suffix, so ExitLevel and AddChest, which look for "Room<i>_0",
        // never choose slot 0.
        roomSpawned[0].name = "Room0";

        // Room 1
        Instance(10, 0, 0, 5, 5);
        // Room 2 
        Instance(-10, 0, 0, 5, 5);
        // Room 3
        Instance(10, 10, 180, 1, 4);
        // Room 3 drew prefab 1, 2 or 3, so exactly one of these branches adds room 4.
        roomInc = 3;
        if (roomSpawned[roomInc] == GameObject.Find("Room3_1"))
        {
            Instance(10, 20, 180, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room3_2"))
        {
            Instance(20, 10, 90, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room3_3"))
        {
            Instance(0, 10, 270, 0, 0);
        }

        // Room 5
        Instance(10, -10, 0, 1, 4);
        // Room 4 took slot 4, so this room is in slot 5, and its three branches add room 6.
        roomInc = 5;

        if (roomSpawned[roomInc] == GameObject.Find("Room5_1"))
        {
            Instance(10, -20, 0, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room5_2"))
        {
            Instance(0, -10, 270, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room5_3"))
        {
            Instance(20, -10, 90, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room5_4"))
        {
            Instance(10, -20, 0, 0, 0);
            Instance(0, -10, 270, 0, 0);
        }

        // Room 7
        if (roomSpawned[3] == GameObject.Find("Room3_2"))
        {
            // Equal bounds fix the prefab: room 7 is prefab 1 when room 3 is prefab 2, otherwise
            // prefab 3.
            Instance(20, 0, 90, 1, 1);
        }
        else
        {
            Instance(20, 0, 90, 3, 3);
        }

        roomInc = 7;

        if (roomSpawned[roomInc] == GameObject.Find("Room7_1"))
        {
            Instance(30, 0, 90, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room7_2"))
        {
            Instance(20, -10, 0, 0, 0);
        }
        // Prefab 1 only follows room 3 being prefab 2, and prefab 3 only the other case, so
        // exactly one branch adds room 8.
        if (roomSpawned[roomInc] == GameObject.Find("Room7_3") && roomSpawned[3] == GameObject.Find("Room3_2"))
        {
            Instance(20, -10, 90, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room7_3") && roomSpawned[3] != GameObject.Find("Room3_2"))
        {
            Instance(20, 10, 180, 0, 0);
        }

        // Room 2 was built with bounds (5, 5), so it is prefab 5; this adds rooms 9, 10 and 11
        // around it, and the checks below read those slots.
        if (roomSpawned[2] == GameObject.Find("Room2_5"))
        {
            Instance(-10, 10, 180, 0, 2);
            Instance(-20, 0, 270, 0, 4);
            Instance(-10, -10, 0, 0, 2);
        }

        roomInc = 9;

        if (roomSpawned[roomInc] == GameObject.Find("Room9_1"))
        {
            Instance(-10, 20, 180, 0, 0);
        }

        roomInc = 10;

        if (roomSpawned[roomInc] == GameObject.Find("Room10_1"))
        {
            Instance(-30, 0, 270, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room10_2"))
        {
            Instance(-20, 10, 180, 0, 0);
        }
        if (roomSpawned[roomInc] == GameObject.Find("Room10_3"))
        {
            Instance(-20, -10, 0, 0, 0);
        }

        if (roomSpawned[11] == GameObject.Find("Room11_1"))
        {
            Instance(-10, -20, 0, 0, 0);
        }

        // Order matters: AddChest excludes the exit's slot, and Room skips both chosen slots.
        ExitLevel();
        AddChest();
        Room();
    }

    /// <summary>
    /// Int Random.Range(min, max) returns min to max-1, and returns min when both are equal, so (5,
    /// 5) always uses prefab 5. The room goes into the next free slot and is named
    /// "Room&lt;slot&gt;_&lt;prefab&gt;". roomNumber and room both start at 1 and step together, so
    /// the number in the name equals the slot, e.g. slot 3 might be "Room3_2".
    /// </summary>
    public void Instance(float x, float y, int r, int minRNG, int maxRNG)
    {
        RNG = Random.Range(minRNG, maxRNG);
        roomSpawned[room] = Instantiate(roomPrefabs[RNG], new Vector3(x, y, 0), Quaternion.Euler(0, 0, r));
        roomSpawned[room].name = "Room" + roomNumber + "_" + RNG;
        roomNumber = roomNumber + 1;
        room = room + 1;
    }

    /// <summary>
    /// Draws slots 0 to 11 until one holds a room whose name ends in _0, meaning prefab 0, then
    /// puts the exit at that room's position. It keeps drawing until it finds one, so a slot from 1
    /// to 11 must hold a prefab-0 room.
    /// </summary>
    public void ExitLevel()
    {
        while (!hasExit)
        {
            exitNum = Random.Range(0, 12);
            if (roomSpawned[exitNum] == GameObject.Find("Room" + exitNum + "_" + 0))
            {
                exitRoom = exitNum; 
                hasExit = true;
            }
        }
        Instantiate(Exit, new Vector3(roomSpawned[exitRoom].gameObject.transform.position.x, roomSpawned[exitRoom].gameObject.transform.position.y, -0), Quaternion.Euler(0, 0, 0));
    }

    /// <summary>
    /// Same rule as ExitLevel, but the slot must differ from the exit's. For example, with the exit
    /// in "Room9_0", a draw of 9 is rejected and a draw of 11 holding "Room11_0" is taken.
    /// </summary>
    public void AddChest()
    {
        while (!hasChest)
        {
            chestNum = Random.Range(0, 12);
            if (roomSpawned[chestNum] == GameObject.Find("Room" + chestNum + "_" + 0) && chestNum != exitNum)
            {
                chestRoom = chestNum;
                hasChest = true;
            }
        }
        Instantiate(chest, new Vector3(roomSpawned[chestRoom].gameObject.transform.position.x, roomSpawned[chestRoom].gameObject.transform.position.y, -0), Quaternion.Euler(0, 0, 0));
    }

    public void Room()
    {
        // Counts filled slots from 1 to 15. Instance fills slots in order, so they are contiguous
        // and the next loop can visit 1 to roomAmount. For example, 13 rooms after Room0 give
        // roomAmount 13 and a RoomGen in 11 of them.
        for (int i = 1; i < 16; i++)
        {
            if (roomSpawned[i] != null)
            {
                roomAmount = roomAmount + 1;
            }

        }

        for (int i = 1; i <= roomAmount; i++)
        {
            if (i != exitRoom && i != chestRoom) 
            {
                Instantiate(RoomGen, new Vector3(roomSpawned[i].gameObject.transform.position.x, roomSpawned[i].gameObject.transform.position.y, -0), Quaternion.Euler(0, 0, 0));
            }
        }
    }
}
