using UnityEngine;

public class DeadTime : MonoBehaviour {

	public float LifeTime = 3;

	// Use this for initialization
	void Start () {
		// Destruction is scheduled once at start, so later changes to LifeTime have no effect.
		Destroy(gameObject, LifeTime);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
