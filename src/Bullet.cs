using UnityEngine;

/// <summary>
/// Moves forward slowly for 2 seconds of real time, then destroys itself.
/// </summary>
public class Bullet : MonoBehaviour {
	private float startTime ;

	// Use this for initialization
	void Start () {
		// Real time keeps counting while paused, so a bullet can expire during a pause.
		startTime = Time.realtimeSinceStartup;
	}
	
	// Update is called once per frame
	void Update () {
		if (Time.realtimeSinceStartup - startTime < 2 )
			transform.Translate (new Vector3(0,0,1) * 0.8f * Time.deltaTime);
		else
			Object.Destroy(this.gameObject);
	}
}
