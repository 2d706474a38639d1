/*
 * Controls the player character in robot or vehicle form: shooting, collisions with enemy cars and
 * parking at finish points. A shot starts from the S key or from FireAction. Robot form locks the
 * joystick, plays the shoot animation and fires after 0.4 seconds, while vehicle form fires at
 * once. Update watches for the animator's "Movement" state to clear the robot's shooting and hit
 * flags. Staying inside a "Finish" trigger fills the HUD parking bar, moves through the level's
 * finish points, and after the last one shows level complete two seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	//class to control everythign regarding the player usable character(both in vehicle and in robot form)
	public class RobotPlay : MonoBehaviour
	{
		public enum Player
		{
			robot,
			vehicle
		}
		public GameObject crossHair,bulletPrefab, Explosion, Fire;
		public GameObject joyStick;

		public Transform[] bulletSpawnPoints;
		Animator playerAnim;

		/// <summary>
		/// isShooting blocks new shots until it is reset. checkLocoState marks that a robot volley
		/// has been fired and Update may now watch for the return to Movement.
		/// </summary>
		bool isShooting;
		bool checkLocoState;
		public int FireSpeed;
		public Player playerForm;

		public bool isHit;


		public Camera mainCamera;

		public GameObject carTransformationBtn;
		// Use this for initialization
		void Start()
		{

			crossHair = GameObject.Find ("CrossHair");

			isHit = false;
			isShooting = false;
			playerAnim = GetComponent<Animator> ();
		}

		// Update is called once per frame
		void Update()
		{	

			if (Input.GetKeyDown(KeyCode.S))
			{

				FireAction();

			}


			if (playerForm.Equals(Player.robot))
			{
				// In robot form isShooting is only cleared here, once DoFire has run and the
				// animator has returned to Movement. The joystick is re-enabled at the same
				// moment.
				if (isShooting && checkLocoState)
				{

					if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName("Movement")) {
						Debug.Log ("Locomotion");
						isShooting = false;
						checkLocoState = false;
						joyStick.GetComponent<EasyJoystick> ().isActivated = true;
					}


				}


				if (isHit) {
					if (playerAnim.GetCurrentAnimatorStateInfo (0).IsName ("Movement")) {
						isHit = false;
						playerAnim.SetBool ("isHit", false);
					}
				}

			}


		}


		public void FireAction()
		{

			// Shots are refused while a shot is in progress, while the object is inactive, or
			// while the hit flag is set.
			if (!isShooting && gameObject.activeSelf && !isHit)
			{
				isShooting = true;

				if (playerForm.Equals(Player.robot))
				{

					joyStick.GetComponent<EasyJoystick> ().isActivated = false;

					playerAnim.SetBool ("shoot",true);
					playerAnim.SetBool ("inAction", true);

					Invoke ("DoFire", 0.4f);
				} else
				{
					DoFire ();
				}

			}

		}

		//shoots the bullets
		void DoFire()
		{

			//spawn bullets at both the spawn points and fire it in multiple directions
			foreach (Transform spawnPoint in bulletSpawnPoints)
			{
				GameObject clone = Instantiate(bulletPrefab, spawnPoint.position, spawnPoint.rotation);
				clone.GetComponent<BulletScript>().fireSource = this.gameObject;

				// The speed is FireSpeed multiplied by the fixed timestep. For example, FireSpeed
				// 5000 with a 0.02 step gives 100 units per second.
				clone.GetComponent<Rigidbody>().velocity = clone.transform.forward * FireSpeed  * Time.fixedDeltaTime;
				// Each bullet removes itself five seconds after it spawns, whether or not it hit
				// anything.
				Destroy(clone, 5f);
			}

			if (playerForm.Equals(Player.robot))
			{
				checkLocoState = true;
				playerAnim.SetBool ("shoot", false);
				playerAnim.SetBool ("inAction", false);
			}
			else
				Invoke("ShootRate",0.1f);
		}

		void ShootRate()
		{

			isShooting = false;
		}



		void OnHitEnd()
		{
			isHit = false;
		}


		//when carCollides, destroy it
		void OnCollisionEnter(Collision hit)
		{

			if (hit.gameObject.tag == "EnemyCar")
			{
				// Checking isDestroyed first keeps a car from being destroyed a second time by
				// repeated contacts.
				if (!hit.gameObject.GetComponent<CarDestruction>().isDestroyed)
				{
					hit.gameObject.GetComponent<CarDestruction>().Destroy(gameObject);
				}
			}
		}


		void OnControllerColliderHit(ControllerColliderHit hit)
		{

			if (hit.gameObject.tag == "EnemyCar")
			{

				if (!hit.gameObject.GetComponent<CarDestruction>().isDestroyed)
				{

					hit.gameObject.GetComponent<CarDestruction>().Destroy(gameObject);
				}
			}
		}

		public void OnTriggerStay(Collider other)
		{
			if (other.gameObject.CompareTag("Finish"))
			{
				Debug.LogError("level Complete to be called here");
				FindObjectOfType<hudscript>().ParkingBarBG.gameObject.SetActive(true);
				// Each call adds 0.01 to the bar, so about 100 calls inside the trigger fill it.
				FindObjectOfType<hudscript>().parkingBar.fillAmount += (0.01f);
				if(FindObjectOfType<hudscript>().parkingBar.fillAmount >= 1)
				{
					FindObjectOfType<hudscript>().parkingBar.fillAmount = 1f;
					other.gameObject.SetActive(false);
					FindObjectOfType<levelSpawner>().currentFinishPointIndex += 1;
					Debug.LogError("current finish point index: " + FindObjectOfType<levelSpawner>().currentFinishPointIndex);
					Debug.LogError("finishPoint.Length: " + (FindObjectOfType<levelSpawner>().levelDef.FinishPoint.Length - 1));

					FindObjectOfType<hudscript>().ParkingBarBG.gameObject.SetActive(false);
					// If more finish points remain, the bar resets and the trigger is reused at
					// the next point. With three points, indices 1 and 2 move the trigger, and
					// index 3 ends the level.
					if (FindObjectOfType<levelSpawner>().currentFinishPointIndex < FindObjectOfType<levelSpawner>().levelDef.FinishPoint.Length)
					{

						FindObjectOfType<hudscript>().parkingBar.fillAmount = 0f;
						other.gameObject.SetActive(true);

						FindObjectOfType<levelSpawner>().finish.transform.position = FindObjectOfType<levelSpawner>().levelDef.FinishPoint[FindObjectOfType<levelSpawner>().currentFinishPointIndex].transform.position;
					}
					else
					{
						FindObjectOfType<hudscript>().gameScreen.SetActive(false);
						// Enables the player's child "Camera" and its SmoothFollow once the game
						// screen is hidden.
						gameObject.transform.Find("Camera").GetComponent<Camera>().enabled = true;
						gameObject.transform.Find("Camera").GetComponent<SmoothFollow>().enabled = true;
						StartCoroutine(DisplayLevelCompleteWait());
					}
				}
		
			}
		}
		public void OnTriggerExit(Collider other)
		{
			// Leaving the finish before the bar is full loses the progress; a full bar is kept.
			if (other.gameObject.CompareTag("Finish") && FindObjectOfType<hudscript>().parkingBar.fillAmount < 1f)
			{
				FindObjectOfType<hudscript>().parkingBar.fillAmount = 0f;
				FindObjectOfType<hudscript>().ParkingBarBG.gameObject.SetActive(false);
			}
		}
		IEnumerator DisplayLevelCompleteWait()
		{
			yield return new WaitForSeconds(2);
			FindObjectOfType<hudscript>().DisplayLevelComplete();		
		}
	}
}
