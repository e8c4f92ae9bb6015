using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelComplete : MonoBehaviour
{
	public GameObject deathTransition;
	public GameObject keyObt;
	public GameObject hideUI;
	private Animator anim;
	public string CompleteLevel, FailedLevel;

    // Start is called before the first frame update
    void Start()
    {
		anim = deathTransition.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The flag is cleared as the completion starts, so Complete runs once and the next scene
        // does not complete again.
        if(Coin.levelComplete)
		{
			Coin.levelComplete = false;
			// Checked for null here, yet Start already read its Animator, so it must be assigned
			// anyway.
			if(deathTransition != null)
			{
				deathTransition.SetActive(true);
			}
			keyObt.SetActive(true);
			hideUI.SetActive(false);
			anim.SetInteger("State", 1);
			StartCoroutine(Complete());
		}
    }

	IEnumerator Complete()
	{
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene(CompleteLevel);
	}
}
