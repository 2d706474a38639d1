/*
 * When it starts, this collects the colliders within Radius of its position and plays one random
 * clip from Sounds there.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

	public int Force;
	public int Radius;
	
	public AudioClip[] Sounds;

	// Use this for initialization
	void Start () {
		Vector3 pos = transform.position;
		Collider[] hits = Physics.OverlapSphere(pos, Radius);

		// This check stops the random pick from reading an empty array.
		if(Sounds.Length > 0){
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0,Sounds.Length)], transform.position);
		}
	}
}
