/*
 * Spawns the player once and keeps that instance in the static Player field. On every scene load
 * it shows a one-second banner naming the level, dungeon or boss fight, with the coin, arrow and
 * key counters hidden meanwhile.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class PlayerGenerator : MonoBehaviour {

    public GameObject player;
    public static GameObject Player;
    public static int DungeonLevel = 1; 
    public Text coinNum;
    public Text arrowNum;
    public Text keyNum;
    public Text levelTrans;
    public Image fade;
    public GameObject gameOver;
    public bool isStart;
    private float startPosition;
    public BossFight boss; 

   
    // Use this for initialization
    void Awake () {
        DontDestroyOnLoad(player.gameObject);
    }

    void Start()
    {
        // Spawn height is 0 on the start scene and 2.2 elsewhere; a boss fight overrides both with
        // -1.5.
        if(isStart)
        {
            startPosition = 0;
        }

        if(!isStart)
        {
            startPosition = 2.2f;
        }

        if(boss != null && boss.bossFight)
        {
            startPosition = -1.5f; 
        }

        // Only runs when no player exists; this code does not move an existing player.
        if (Player == null)
        {
            Player = Instantiate(player, new Vector3(0, startPosition, 0), Quaternion.identity);
            Player.name = "Player";
        }
    }
	
    void OnLevelWasLoaded(int level)
    {
        StartCoroutine(Fade()); 
        levelTrans.text = "Level " + MapGenerator.Level; 
        // Later checks overwrite earlier text, so a boss level shows "BOSS FIGHT!" even when
        // isStart is set.
        if (isStart)
        {
            levelTrans.text = "Dungeon " + DungeonLevel; 
        }
        if (NextLevel.BossLevel)
        {
            levelTrans.text = "BOSS FIGHT!"; 
        }
    }

    void Update()
    {

    }

    public void OnDead()
    {
        coinNum.enabled = false;
        arrowNum.enabled = false;
        keyNum.enabled = false;
        gameOver.SetActive(true); 
    }
    IEnumerator Fade()
    {
        coinNum.enabled = false;
        arrowNum.enabled = false;
        keyNum.enabled = false;
        // Color channels run from 0 to 1, so 55 and 255 act as full and the fade is fully opaque.
        // WaitForSeconds uses scaled time, so a pause holds the banner.
        fade.color = new Color(0f, 0f, 0f, 55f);
        levelTrans.color = new Color(255f, 255f, 255f, 255f);
        yield return new WaitForSeconds(1);
        arrowNum.enabled = true;
        coinNum.enabled = true;
        keyNum.enabled = true;
        levelTrans.color = new Color(255f, 255f, 255f, 0f);
        fade.color = new Color(0f, 0f, 0f, 0f);
    }
}
