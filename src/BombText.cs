using UnityEngine;
using UnityEngine.UI;

public class BombText : MonoBehaviour {

	public Text bombNum;

	// Use this for initialization
	void Start () {
		bombNum = GetComponent<Text> ();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Rewritten every frame from the static bomb count.
		bombNum.text = string.Empty + PlayerTopDownController.bombNum;
	}
}
