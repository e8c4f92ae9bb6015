/*
 * Runs the end-of-level results screen. Start advances the dungeon level on a win, and Score turns
 * kills, minutes and coins into a rank and an XP gain. The stats coroutine then reveals each
 * number one second apart, shows the rank and enables isRank. While isRank is set, Update fills
 * the XP bar toward the target; reaching 1.0 raises playerLevel and swaps to the skill board. Both
 * buttons reset map state before loading a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelUp : MonoBehaviour
{
	public bool hasWon;
	public static int playerLevel;
	public Text kills, minutesPassed, secondsPassed, coins, Reached;
	public GameObject[] Ranking;
	public GameObject LevelUpTitle, SkillBoard, PlayerStatsBoard, TIP, NextButton;
	public GameObject[] ContinueButtons;

	private bool isRankA, isRankB, isRankC, isRankF, isRank;

	public Image levelUI;
	private float scaleBar;
	private float xpGain;
	public static float currentXP;
	private float targetXP;
	private int score;
	private bool hasLeveled;

	public string main;

	private AudioSource source;
	public AudioClip scoreSound, drumRoll, hooray, xpSound, click;
	public string mainMenu;


	// Start is called before the first frame update
	void Start()
	{	
		source = GetComponent<AudioSource>();

		if(hasWon)
		{
			PlayerGenerator.DungeonLevel = PlayerGenerator.DungeonLevel + 1;
		}
		Score();
		Debug.Log(score);
		// The bar's x scale is the stored XP fraction; it is static, so it carries over between
		// result screens.
		levelUI.rectTransform.localScale = new Vector2(currentXP, 0.1186913f);
		
		if(PlayerStatsBoard.activeSelf)
		{
			StartCoroutine(stats());
		}
		Debug.Log(xpGain);

	}

	void Score()
	{
		// Kills, time and coins each add 1 to 3 points, so the total is 3 to 9. For example, 60
		// kills, 4 minutes and 20 coins give 2+2+1 = 5, which is rank B.
		if(Enemy.kills >= 100)
		{
			score = score + 3;
		}
		else if(Enemy.kills >= 50 && Enemy.kills <= 99)
		{
			score = score + 2;
		}
		else
		{
			score = score + 1;
		}

		if(PlayerStats.minutes <= 2)
		{
			score = score + 3;
		}
		else if(PlayerStats.minutes <= 5 && PlayerStats.minutes > 2)
		{
			score = score + 2;
		}
		else
		{
			score = score + 1;
		}

		if(Coin.totalCollected >= 150)
		{
			score = score + 3;
		}
		else if(Coin.totalCollected >= 50 && Coin.totalCollected <= 149)
		{
			score = score + 2;
		}
		else
		{
			score = score + 1;
		}

		if(PlayerStats.isDead)
		{
			// A death zeroes the total, which always lands in rank F.
			score = 0;
		}

		if(score >= 8)
		{
			// The gain drops by 0.05 per player level; at level 3, rank A gives 1.2 - 0.15 = 1.05.
			xpGain = 1.2f - (playerLevel * 0.05f);
			targetXP = currentXP + xpGain;
			isRankA = true;
		}
		if(score >= 5 && score <= 7)
		{
			xpGain = 0.75f - (playerLevel * 0.05f);
			targetXP = currentXP + xpGain;
			isRankB = true;
		}
		if(score >= 2 && score <= 4)
		{
			xpGain = 0.6f - (playerLevel * 0.05f);
			targetXP = currentXP + xpGain;
			isRankC = true;
		}
		if(score <= 1)
		{
			xpGain = 0.2f - (playerLevel * 0.05f);
			targetXP = currentXP + xpGain;
			isRankF = true;
		}
	}

	// Update is called once per frame
	void Update()
	{
		source.volume = SettingManager.sfxChange;
		if(isRank)
		{
			if(!source.isPlaying)
			{
				source.PlayOneShot(xpSound);
			}
			if(currentXP <= targetXP)
			{
				// The bar fills at half a unit per second and stops once currentXP passes
				// targetXP.
				levelUI.rectTransform.localScale = new Vector3(currentXP += Time.deltaTime/2f, 0.1186913f, 0.4002712f);
			}
			else
			{
				source.Stop();
			}
			if(currentXP >= 1f)
			{	
				source.PlayOneShot(hooray);
				hasLeveled = true;
				currentXP = 0;
				// The remaining target is divided by ten rather than reduced by one; for example,
				// 1.3 becomes 0.13.
				targetXP = targetXP/10f;
				LevelUpTitle.SetActive(true);
				playerLevel = playerLevel + 1;
				StartCoroutine(levelUp());
				isRank = false;
			}
		}
	}

	IEnumerator stats()
	{
		source.PlayOneShot(drumRoll);
		yield return new WaitForSeconds(1f);
		kills.text = "" + Enemy.kills;
		yield return new WaitForSeconds(1f);
		minutesPassed.text = "" + PlayerStats.minutes;
		secondsPassed.text = "" + PlayerStats.seconds;
		yield return new WaitForSeconds(1f);
		coins.text = "" + Coin.totalCollected;
		yield return new WaitForSeconds(1f);
		source.PlayOneShot(scoreSound);
		if(isRankA)
		{
			Ranking[0].SetActive(true);
		}
		if(isRankB)
		{
			Ranking[1].SetActive(true);
		}
		if(isRankC)
		{
			Ranking[2].SetActive(true);
		}
		if(isRankF)
		{
			Ranking[3].SetActive(true);
		}
		yield return new WaitForSeconds(1f);
		source.Stop();
		isRank = true;
		// The fill is stopped after 2.5 s whether or not it reached the target, and Next is shown
		// only when no level was gained, because the level-up path opens the skill board instead.
		yield return new WaitForSeconds(2.5f);	
		if(!hasLeveled)
		{	
			NextButton.SetActive(true);
		}
		isRank = false;
		source.Stop();
	}

	IEnumerator levelUp()
	{
		yield return new WaitForSeconds(3f);
		SkillBoard.SetActive(true);
		Reached.text = "LEVEL " + playerLevel + " REACHED";
		PlayerStatsBoard.SetActive(false);
		LevelUpTitle.SetActive(false);
	}

	public void Continue()
	{
		// Map level and boss flag are reset before either scene load.
		MapGenerator.Level = 0;
		NextLevel.BossLevel = false;
		source.PlayOneShot(click);
		SceneManager.LoadScene(main);
	}

	public void MainButton()
	{
		MapGenerator.Level = 0;
		NextLevel.BossLevel = false;
		source.PlayOneShot(click);
		SceneManager.LoadScene(mainMenu);
	}
}
