using UnityEngine;
using UnityEngine.UI;

public class HeartUI : MonoBehaviour {
	private GameObject[] HealthUI;
	public GameObject[] Health;
	
	private PlayerStats player;
	private int maximumHealth = 10;
	public HeartUI()
	{
		
	} 

	// Use this for initialization
	void Start () 
	{

		// Expects scene objects named Health0 through Health9. All of them start hidden.
		for (int i = 0; i < maximumHealth; i++) {
			Health [i] = GameObject.Find("Health"+ i);
		}

		for (int i = 0; i < maximumHealth; i++) {
			Health [i].GetComponent <Image> ().enabled = false;
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Health counts from zero: a Health of 2 shows three hearts, at indices 0 to 2.
		for (int i = 0; i < PlayerStats.Health + 1; i++) {
			Health [i].GetComponent <Image> ().enabled = true;
		}

		// Hearts above the current value are hidden, up to maximumHealth.
		for (int i = PlayerStats.Health + 1; i < maximumHealth; i++) {
			if(PlayerStats.Health >= -1 )
			{
			    Health [i].GetComponent <Image> ().enabled = false;
		    }
		}
	}
}
