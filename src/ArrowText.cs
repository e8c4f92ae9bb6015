using UnityEngine;
using UnityEngine.UI;

public class ArrowText : MonoBehaviour {

	public Text arrowNum;

	// Use this for initialization
	void Start ()
	{
		arrowNum = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rewritten every frame from the static arrow count, so pickups never update the label.
		arrowNum.text = string.Empty + PlayerTopDownController.arrowAmount;
	}
}
