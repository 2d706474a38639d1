/*
 * When it starts, this plays one random clip from Sounds. If Prefab is set, it then spawns Num
 * copies near its position, scales each one, pushes it with a random force if it has a Rigidbody,
 * and destroys it after LifeTimeObject seconds.
 */
using UnityEngine;

public class ExplosionObject : MonoBehaviour {

	public Vector3 Force;

	public GameObject Prefab;
	public int Num;
	public int Scale = 20;
	
	public AudioClip[] Sounds;

	public float LifeTimeObject = 2.0f;

	public bool RandomScale;

	// Use this for initialization
	void Start () {

		if(Sounds.Length > 0){
			AudioSource.PlayClipAtPoint(Sounds[Random.Range(0,Sounds.Length)], transform.position);
		}

		if(Prefab)
			for (int i = 0; i < Num; i++) {
				
				// Integer Random.Range leaves out its maximum, so the offsets run from -1.0 to 0.9
				// on x and z and from -1.0 to 1.9 on y.
				Vector3 pos = new Vector3(Random.Range(-10,10),Random.Range(-10,20),Random.Range(-10,10)) / 10.0f;
				GameObject inst = Instantiate(Prefab, transform.position + pos, transform.rotation);
				Destroy(inst, LifeTimeObject);
				
				//scale
				float scale = Scale;
				// With integer bounds, a Scale of 20 gives a whole-number scale from 1 to 19.
				if(RandomScale)
					scale = Random.Range(1, Scale);
				
				if(scale  > 0)
					inst.transform.localScale = new Vector3(scale,scale,scale);
				
				if(inst.GetComponent<Rigidbody>()){
					Vector3 for1 = new Vector3(Random.Range(-Force.x, Force.x), Random.Range(-Force.y, Force.y), Random.Range(-Force.z, Force.z));
					inst.GetComponent<Rigidbody>().AddForce(for1);
				}
			}
	}
}
