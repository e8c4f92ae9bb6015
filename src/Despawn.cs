using UnityEngine;

public class Despawn : MonoBehaviour {
public float despawn = 5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Counts down by frame time, so the default lifetime is 5 seconds.
		despawn -= Time.deltaTime;
		if(despawn <= 0)
		{
			Destroy(this.gameObject);
		}
	}
}
