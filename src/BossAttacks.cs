using UnityEngine;

/// <summary>
/// Holds only an emitter reference and has no behaviour of its own.
/// </summary>
public class BossAttacks : MonoBehaviour {

	public GameObject emitter;
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
