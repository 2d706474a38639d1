/*
 * Ends the level when this object stays inside a "Finish" trigger after every enemy is killed. It
 * then idles both characters, turns off third-person controls, hides the finish object and hands
 * the view to its child follow camera. After a 2-second coroutine, the HUD shows level complete.
 * Other coroutines hide HUD prompts after five seconds, and a pickup callback swaps the standalone
 * boy for a carried one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Cameras;

namespace UnityStandardAssets.Cameras
{

	public class CheckpointReachedCheck : MonoBehaviour
	{
		public bool pizzaPickPointReached;
		public GameObject thirdPersonControls;
		public GameObject pizzaBoy;
        public GameObject carTransformationBtn;
		public GameObject RobotPizzaBox;
		// Use this for initialization
		void Start ()
		{
		
		}
	
		// Update is called once per frame
		void Update ()
		{
			if (pizzaPickPointReached)
			{
			}
		}
	

		public void OnTriggerStay (Collider other)
		{
			// The counts must match exactly: with totalEnemies at 5, this runs only once
			// enemiesKilled equals 5.
			if (other.gameObject.CompareTag ("Finish") && Constants.enemiesKilled == Constants.totalEnemies) {
                    GetComponent<Animator>().SetTrigger("idle");
					GameObject.FindGameObjectWithTag ("PizzaBoy").GetComponent<Animator> ().SetBool ("isIdle", true);
					thirdPersonControls.SetActive(false);
					other.gameObject.SetActive(false);
					// Requires a child named "Camera" carrying both Camera and SmoothFollow
					// components.
					transform.Find("Camera").GetComponent<Camera>().enabled = true;
					transform.Find("Camera").GetComponent<SmoothFollow>().enabled = true;
					StartCoroutine (wait());
					if (FindObjectOfType<levelSpawner> ().currentFinishPointIndex >= FindObjectOfType<levelSpawner> ().levelDef.FinishPoint.Length) {
					}
			} 
		}

		public void OnTriggerExit (Collider other)
		{
			if (other.gameObject.CompareTag ("Finish")) {
					FindObjectOfType<hudscript> ().ThrowBtn.SetActive (false);
			} 
		}
			
		IEnumerator wait ()
		{
			yield return new WaitForSeconds (2f);
			FindObjectOfType<hudscript> ().DisplayLevelComplete ();
		}

		IEnumerator pizzaPickDisableWait()
		{
			yield return new WaitForSeconds (5f);
			FindObjectOfType<hudscript> ().pizzaPickText.SetActive (false);
		}

		/// <summary>
		/// Public, so other scripts can start it to clear the move prompt.
		/// </summary>
		public IEnumerator moveToNExtPointWait()
		{
			yield return new WaitForSeconds (5f);
			FindObjectOfType<hudscript> ().moveToNextPointText.SetActive (false);
		}

		/// <summary>
		/// Both LOD children under the "boyInArms" object must exist.
		/// </summary>
		public void BoyPickupAnimationEvent(){
			pizzaBoy.SetActive (false);
            GameObject.FindGameObjectWithTag("boyInArms").transform.Find("CH_Civilian_Male_03_LOD0").GetComponent<SkinnedMeshRenderer>().enabled = true;
            GameObject.FindGameObjectWithTag("boyInArms").transform.Find("CH_Civilian_Male_03_LOD1").GetComponent<SkinnedMeshRenderer>().enabled = true;
        }

	}
}
