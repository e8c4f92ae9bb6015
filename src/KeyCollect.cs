using UnityEngine;
using UnityEngine.UI;

public class KeyCollect : MonoBehaviour {
	
	public Text coinNum;
	
	// Use this for initialization
	void Start ()
	{
		coinNum = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rewritten every frame from the static key count.
		coinNum.text = string.Empty+Coin.keysCollected;
	}
}
