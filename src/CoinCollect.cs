using UnityEngine;
using UnityEngine.UI;

public class CoinCollect : MonoBehaviour {

	public Text coinNum;
	
	// Use this for initialization
	void Start ()
	{
		coinNum = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rewritten every frame from the static spendable coin count.
		coinNum.text = string.Empty+Coin.collected;
	}
}
