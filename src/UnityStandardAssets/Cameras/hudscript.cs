/*
 * Runs the in-level HUD: a mission briefing with its own camera, the countdown, pause, the win and
 * lose screens, the attack buttons, and the control set for the robot's current form. Start
 * launches the intro coroutine. After 5 s it switches to the main camera and fades, and 3 s later
 * it shows the game screen, starts the timer and wakes the enemies; OnDonePressed jumps straight
 * to that point. The timer leads to TimeUpFailed, enemyGap can lead to DisplayLevelComplete, and
 * playerGap leads to DisplayLevelFailed. The private levelcompleted flag stops a failure screen
 * once the level is won.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.AI;
using Opsive.ThirdPersonController.UI;

namespace UnityStandardAssets.Cameras
{
    public class hudscript : MonoBehaviour
    {

        /// <summary>
        /// Panels and hints toggled by the intro, pause and end-of-level flow; pause and every end
        /// screen hide gameScreen, which holds the in-play HUD.
        /// </summary>
        public GameObject pizzaPickText, moveToNextPointText, ThrowBtn, crosshair, gameScreen, pauseScreen, rateScreen, levelFailed, timesUp, levelComplete, missionDetails;
        /// <summary>
        /// Start enables robotControls and disables the other three, ShowUI picks one set by the
        /// robot's form, and HideUI turns all four off.
        /// </summary>
        public GameObject bikeControls, robotControls, carControls, heliControls;
        public int reward, levelReward;
        /// <summary>
        /// totalTime is the countdown length in seconds; levelSpawner replaces the default 10 with
        /// the level's timer value, and remTime holds the seconds left while timer runs.
        /// </summary>
        public float totalTime = 10f, remTime, totalHealth = 100f;
        public AudioSource btnClicked, completeSound, failedSound, rewardSound, hitSound;
        public bool pizzaCheckReached;
        public Text completeReward, hudtext;
        public Image timeBar, healthBar;
        public GameObject[] GamePlayObjects;
        public GameObject player;
        public GameObject lookText,moveText;
        public GameObject Arrows,moveImage;
        public GameObject miniMap;
        public GameObject zoomCam;
        public GameObject SwipeHand;

        /// <summary>
        /// Set only by DisplayLevelComplete; once true, TimeUpFailed and DisplayLevelFailed do
        /// nothing, so a late timeout or death cannot replace the win screen.
        /// </summary>
        private bool levelcompleted;
        /// <summary>
        /// Kept so OnDonePressed can cancel the intro, and so DisplayLevelComplete and
        /// UpdatHealthBar can stop the countdown.
        /// </summary>
        private IEnumerator introRoutine, timerRoutine;

        public Text ScoreText;
        public Text CashWallet;
        public bool ThrowBtnPressed;

        public GameObject ParkingBarBG;
        public Image parkingBar;

        // Use this for initialization
        void Start()
        {
            // Picks the active character from levelSpawner's Player array by
            // Constants.selectedCharacter; every animator call below goes to this object.
            player = FindObjectOfType<levelSpawner>().Player[Constants.selectedCharacter];
            Debug.LogError(Constants.selectedCharacter);
            StartCoroutine(introRoutine = MissionDetailsCameraDisable());
            lookText.SetActive(true);
            moveText.SetActive(true);
            ConsoliGSSUtills.hideBanner();
            // RobotTransformation.isTransformed is static and Time.timeScale is global, so both
            // outlive scene loads and are reset here in case the last level ended transformed or
            // paused.
            RobotTransformation.isTransformed = false;
            Time.timeScale = 1;
            robotControls.SetActive(true);
            bikeControls.SetActive(false);
            carControls.SetActive(false);
            heliControls.SetActive(false);
        }


        // Update is called once per frame
        void Update()
        {
           
        }


        /// <summary>
        /// Hides the look and move hints 5 s after play starts; both paths that start the timer
        /// also start this.
        /// </summary>
        IEnumerator touchDisplayDisable()
        {
            yield return new WaitForSeconds(5f);
            lookText.SetActive(false);
            moveText.SetActive(false);

        }

        public void onMenuPressed()
        {
            btnClicked.Play();
            // Time scale is set back to 1 before leaving, since the value is global and a paused 0
            // would carry into the menu scene.
            ConsoliGSSUtills.showAd(2);
            Time.timeScale = 1;
            SceneManager.LoadSceneAsync("menuScene");
        }

        public void onNextPressed()
        {
            btnClicked.Play();

            // Advances the level up to a cap of 20, then derives the mission from blocks of five
            // levels: level 7 gives (7 - 1) / 5 + 1 = 2, and level 20 stays 20 with mission 4.
            if(Constants.selectedLevel < 20)
            {
                Constants.selectedLevel++;
            }
            Constants.selectedMission = (Constants.selectedLevel - 1) / 5 + 1;
            
            SceneManager.LoadSceneAsync("LoadingScene");
            
        }

        public void onRetryPressed()
        {
            btnClicked.Play();        
            // Reloads through LoadingScene with the same selected level, so levelSpawner rebuilds
            // the level from its data.
            SceneManager.LoadSceneAsync("LoadingScene");        
        }

        /// <summary>
        /// isShooting mirrors the value passed in, so a press and release pair turns shooting on
        /// and then off.
        /// </summary>
        public void ShootBtnPressed(bool value)
        {
            if (value == true)
            {
                player.GetComponent<Animator>().SetBool("isShooting", true);
            }
            else
            {
                player.GetComponent<Animator>().SetBool("isShooting", false);
            }
        }

        /// <summary>
        /// Enters aiming: shows the crosshair, hides the look touchpad and enables the zoom camera;
        /// GunDrop later turns zoom off through FlyingControl and CameraZoomIn.
        /// </summary>
        public void onZoomPressed()
        {
            btnClicked.Play();
            crosshair.SetActive(true);
            GameObject.Find("lookAroundTouchPad").SetActive(false);
            zoomCam.GetComponent<Camera>().enabled = true;

        }

        public void ResumeGame()
        {
            btnClicked.Play();
            ConsoliGSSUtills.hideBanner();
            Time.timeScale = 1;
            pauseScreen.SetActive(false);
            gameScreen.SetActive(true);
        }

        public void PauseGame()
        {
            btnClicked.Play();
            ConsoliGSSUtills.showBanner();
            ConsoliGSSUtills.showAd(3);
            
            // A time scale of 0 also freezes the WaitForSeconds in timer, so the countdown stops
            // while paused until ResumeGame sets it back to 1.
            Time.timeScale = 0;
            pauseScreen.SetActive(true);
            gameScreen.SetActive(false);
            
        }

        /// <summary>
        /// First intro stage: after 5 s on the briefing camera it switches to the main camera,
        /// turns on the fader image and its script, hides the briefing, and then chains the second
        /// stage.
        /// </summary>
        IEnumerator MissionDetailsCameraDisable()
        {
            yield return new WaitForSeconds(5);
            GameObject.Find("MissionDetailsCamera").GetComponent<Camera>().enabled = false;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;
            FindObjectOfType<ImageFader>().GetComponent<Image>().enabled = true;
            FindObjectOfType<ImageFader>().enabled = true;
            missionDetails.SetActive(false);
            
            StartCoroutine(EnableControlsWhenFadesOut());
        }

        /// <summary>
        /// Second intro stage: 3 s later the fader goes off and play begins; the timer routine is
        /// stored so a win or a death can stop it.
        /// </summary>
        IEnumerator EnableControlsWhenFadesOut()
        {
            yield return new WaitForSeconds(3.0f);
            FindObjectOfType<ImageFader>().GetComponent<Image>().enabled= false;
            FindObjectOfType<ImageFader>().enabled = false;
            gameScreen.SetActive(true);
            miniMap.SetActive(true);

            StartCoroutine(timerRoutine = timer());
            StartCoroutine(touchDisplayDisable());


            // Enemies are enabled only when play starts, so they stay idle during the briefing;
            // this path wakes foot enemies, while OnDonePressed also wakes enemy copters.
            EnemyAI[] enem = FindObjectsOfType<EnemyAI>();
            foreach (EnemyAI enemy in enem)
            {
                enemy.GetComponent<EnemyAI>().enabled = true;
                enemy.GetComponent<NavMeshAgent>().enabled = true;
            }
        }

        /// <summary>
        /// Skips the rest of the intro: cancels the intro routine and runs the start-of-play steps
        /// directly, without the fade.
        /// </summary>
        public void OnDonePressed()
        {
            StopCoroutine(introRoutine);
            GameObject.Find("MissionDetailsCamera").GetComponent<Camera>().enabled = false;
            GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Camera>().enabled = true;
            btnClicked.Play();
            gameScreen.SetActive(true);
            missionDetails.SetActive(false);
            miniMap.SetActive(true);
            StartCoroutine(timerRoutine = timer());
            StartCoroutine(touchDisplayDisable());
            // When gameData reports a first-time status of 0, the status is recorded 2 s later by
            // SwipeHandDisableWait.
            if (gameData.GetFirstTimeStatus() == 0)
            {
                StartCoroutine(SwipeHandDisableWait());
            }

            enemyCopterAI[] enemCpts = FindObjectsOfType<enemyCopterAI>();
            foreach (enemyCopterAI enemyC in enemCpts)
            {
                Debug.LogError("enemyCopter enabled");
                enemyC.GetComponent<enemyCopterAI>().enabled = true;
                enemyC.GetComponent<NavMeshAgent>().enabled = true;

            }

            EnemyAI[] enem = FindObjectsOfType<EnemyAI>();
            foreach(EnemyAI enemy in enem)
            {
                enemy.GetComponent<EnemyAI>().enabled = true;
                enemy.GetComponent<NavMeshAgent>().enabled = true;            
            }

        }

        IEnumerator SwipeHandDisableWait()
        {
            yield return new WaitForSeconds(2.0f);
            gameData.SetFirstTimeStatus();
        }

        /// <summary>
        /// Win path: pays a fixed 1000 coins, shows the earned and total cash, hides all foot
        /// enemies, swaps to the win screen, then updates stored progress.
        /// </summary>
        public void DisplayLevelComplete()
        {

            levelcompleted = true;
            Time.timeScale = 1;
            ConsoliGSSUtills.showAd(2);
            completeSound.Play();
            // Stopping the countdown keeps timer from reaching TimeUpFailed; levelcompleted guards
            // that path as well.
            StopCoroutine(timerRoutine);
            ScoreText.text = "Cash Earned: $" + 1000;
            gameData.AddCoins(1000);
            CashWallet.text = "Total Cash: $" + gameData.GetCoins().ToString();

            EnemyAI[] bots = FindObjectsOfType<EnemyAI>();
            foreach(EnemyAI er in bots)
            {
                er.gameObject.SetActive(false);
            }

            levelComplete.SetActive(true);
            gameScreen.SetActive(false);

            // Unlocks the next level only when the level just won is the highest unlocked one, so
            // replaying an older level changes nothing; winning level 5 with a current level of 5
            // stores 6.
            if(Constants.selectedLevel == gameData.GetCurrentLevel())
            {
                gameData.SetCurrentLevel(Constants.selectedLevel + 1);
            }

            // Moves the mission forward when the stored level enters a new block of five: 6 to 10
            // gives mission 2, 11 to 15 gives 3, 16 to 20 gives 4; after level 20 the stored level
            // is 21 and no branch matches.
            if (Constants.selectedMission == gameData.GetCurrentMission())
            {
                if (gameData.GetCurrentLevel() > 5 && gameData.GetCurrentLevel() <= 10)
                {
                    gameData.SetCurrentMission(2);
                }
                if (gameData.GetCurrentLevel() > 10 && gameData.GetCurrentLevel() <= 15)
                {
                    gameData.SetCurrentMission(3);
                }
                if (gameData.GetCurrentLevel() > 15 && gameData.GetCurrentLevel() <= 20)
                {
                    gameData.SetCurrentMission(4);
                }
            }
        }

        /// <summary>
        /// Timeout path: shows the time-up screen and halts every foot enemy and copter by
        /// disabling its AI script and NavMeshAgent.
        /// </summary>
        public void TimeUpFailed()
        {
            if (!levelcompleted)
            {
                ConsoliGSSUtills.showAd(2);
                failedSound.Play();
                gameScreen.SetActive(false);
                timesUp.SetActive(true);

                EnemyAI[] enem = FindObjectsOfType<EnemyAI>();
                enemyCopterAI[] enemCpts = FindObjectsOfType<enemyCopterAI>();
                foreach (EnemyAI enemy in enem)
                {
                    enemy.GetComponent<EnemyAI>().enabled = false;
                    enemy.GetComponent<NavMeshAgent>().enabled = false;
                }
                foreach (enemyCopterAI enemyC in enemCpts)
                {
                    enemyC.GetComponent<enemyCopterAI>().enabled = false;
                    enemyC.GetComponent<NavMeshAgent>().enabled = false;

                }
            }
        }
        /// <summary>
        /// Same steps as TimeUpFailed, but shows the level-failed screen; playerGap reaches it 2 s
        /// after playerGapCall.
        /// </summary>
        public void DisplayLevelFailed()
        {
            if (!levelcompleted)
            {
                ConsoliGSSUtills.showAd(2);
                failedSound.Play();
                gameScreen.SetActive(false);
                levelFailed.SetActive(true);

                EnemyAI[] enem = FindObjectsOfType<EnemyAI>();
                enemyCopterAI[] enemCpts = FindObjectsOfType<enemyCopterAI>();
                foreach (EnemyAI enemy in enem)
                {
                    enemy.GetComponent<EnemyAI>().enabled = false;
                    enemy.GetComponent<NavMeshAgent>().enabled = false;
                }
                foreach (enemyCopterAI enemyC in enemCpts)
                {
                    enemyC.GetComponent<enemyCopterAI>().enabled = false;
                    enemyC.GetComponent<NavMeshAgent>().enabled = false;

                }
            }
        }

        /// <summary>
        /// Fires the throw trigger and sets ThrowBtnPressed; BatbtnPressed fires the same trigger
        /// without setting the flag.
        /// </summary>
        public void OnThrowPressed()
        {
            player.GetComponent<Animator>().SetTrigger("throw");
            ThrowBtnPressed = true;
            
        }

        public void UpdatHealthBar(float currentHealth)
        {
                   
            if (currentHealth <= (30) && currentHealth > 0)
            {
                if(gameData.GetSoundStatus() == 1)
                {
                }
            }
            // Stopping the countdown once health is zero or below keeps a dead player from also
            // getting the time-up screen.
            if(currentHealth <= 0)
            {
                StopCoroutine(timerRoutine);
            }
        }

        /// <summary>
        /// Adds reward to the stored reward coins on every call, so two calls count the reward
        /// twice.
        /// </summary>
        public void UpdateCompleteScore()
        {
            completeReward.text = reward.ToString();
            gameData.SetRewardCoin(gameData.GetRewardCoin() + reward);
        }

        public void UpdateScore()
        {
            hudtext.text = reward.ToString();
        }

        /// <summary>
        /// Counts down in whole seconds from totalTime and refreshes the bar after each step; with
        /// totalTime 10, after the first second remTime is 9 and the bar is 0.9 full.
        /// </summary>
        IEnumerator timer()
        {
            remTime = totalTime;
            // A non-whole totalTime such as 10.5 runs one extra step and ends at -0.5.
            while (remTime > 0)
            {
                yield return new WaitForSeconds(1);
                remTime -= 1;
                UpdateTimerBar(remTime);

                if ((remTime < 10) && (remTime > 0))
                {
                    if (gameData.GetSoundStatus() == 1)
                    {
                    }
                }
            }
            // The time-up screen shows 2 s after the time runs out, with sound on or off.
            if (gameData.GetSoundStatus() == 1)
            {
            }
            yield return new WaitForSeconds(2.0f);
            TimeUpFailed();
        }

        /// <summary>
        /// Drops the rifle: physics and collider go on and the parent is cleared so it falls
        /// freely, then rifle controls swap for punch, with its arm collider, and kick.
        /// </summary>
        public void GunDrop()
        {
            FindObjectOfType<FlyingControl>().rifle.AddComponent<Rigidbody>().mass = 2;
            FindObjectOfType<FlyingControl>().rifle.GetComponent<BoxCollider>().enabled = true;
            FindObjectOfType<FlyingControl>().rifle.transform.parent = null;
            FindObjectOfType<FlyingControl>().GetComponent<Animator>().SetBool("RifleReady",false);

            FindObjectOfType<FlyingControl>().ZoomedCam.enabled = false;
            FindObjectOfType<FlyingControl>().zoomBtn.SetActive(false);
            FindObjectOfType<FlyingControl>().PunchBtn.SetActive(true);
            FindObjectOfType<FlyingControl>().armCollider.SetActive(true);
            FindObjectOfType<FlyingControl>().ShootBtn.SetActive(false);
            FindObjectOfType<FlyingControl>().KickBtn.SetActive(true);
            FindObjectOfType<FlyingControl>().dropRifleButton.SetActive(false);
            FindObjectOfType<CameraZoomIn>().isZoomed = false;
            FindObjectOfType<CameraZoomIn>().touchToLookAround.SetActive(true);
            FindObjectOfType<FlyingControl>().crossHair.SetActive(false);
        }

        public void UpdateTimerBar(float time)
        {
            
            // The fill is remaining time over total time; for example, 4 s left of 10 gives 0.4.
            timeBar.fillAmount = time / totalTime;
        }

        public void BatbtnPressed()
        {
            player.GetComponent<Animator>().SetTrigger("throw");
        }

        public void PunchBtnPressed()
        {
            player.GetComponent<Animator>().SetTrigger("punch");
        }

        public void KickBtnPressed()
        {
            player.GetComponent<Animator>().SetTrigger("kick");
        }

        /// <summary>
        /// Hides every gameplay HUD object and all four control sets; ShowUI restores them.
        /// </summary>
        public void HideUI()
        {
            foreach (GameObject go in GamePlayObjects)
            {
                go.SetActive(false);
            }
            robotControls.SetActive(false);
            bikeControls.SetActive(false);
            carControls.SetActive(false);
            heliControls.SetActive(false);
        }

        /// <summary>
        /// An untransformed robot gets robot controls; a transformed one gets the set named by
        /// transformationMode ("bike", "car" or "heli"). With any other mode string, robot controls
        /// go off and the other three stay as they were.
        /// </summary>
        public void ShowUI()
        {
            foreach (GameObject go in GamePlayObjects)
            {
                go.SetActive(true);
            }
            if (RobotTransformation.isTransformed)
            {
                robotControls.SetActive(false);
                if (RobotTransformation.transformationMode == "bike")
                {
                    bikeControls.SetActive(true);
                    carControls.SetActive(false);
                    heliControls.SetActive(false);
                }
                else if (RobotTransformation.transformationMode == "car")
                {
                    bikeControls.SetActive(false);
                    carControls.SetActive(true);
                    heliControls.SetActive(false);
                }
                else if (RobotTransformation.transformationMode == "heli")
                {
                    bikeControls.SetActive(false);
                    carControls.SetActive(false);
                    heliControls.SetActive(true);
                }
            }
            else if (!RobotTransformation.isTransformed)
            {
                robotControls.SetActive(true);
                bikeControls.SetActive(false);
                carControls.SetActive(false);
                heliControls.SetActive(false);
            }
        }


        public Camera mainCamera;
        public GameObject crossHair;
        public Transform[] bulletSpawnPoints;
        public GameObject bulletPrefab;
        /// <summary>
        /// Spawns one bullet per spawn point; each aims at what the crosshair ray hits and, without
        /// a hit, flies on the way its spawn point faces.
        /// </summary>
        public void DoFire()
        {
            RaycastHit hit;
            // ScreenPointToRay treats the crosshair's position as a screen point, and the ray is
            // cast from the main camera.
            Ray ray = mainCamera.ScreenPointToRay(crossHair.transform.position);

            foreach (Transform spawnPoint in bulletSpawnPoints)
            {
                GameObject go = Instantiate(bulletPrefab, spawnPoint.position, spawnPoint.rotation);
                // Records this HUD object as the shooter on each bullet's BulletScript.
                go.GetComponent<BulletScript>().fireSource = gameObject;
                // Every spawn point casts the same ray, so all bullets turn toward one hit point
                // up to 10000 units away; without a hit they keep their spawn rotation.
                if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000f))
                {
                    go.transform.LookAt(hit.point);
                }
                // Speed is 5000 times the fixed time step, which is 100 units per second at a 0.02
                // s step; each bullet is destroyed after 5 s.
                go.GetComponent<Rigidbody>().velocity = go.transform.forward * 5000 * Time.fixedDeltaTime;
                Destroy(go, 5f);
            }
        }
        public void enemyGapCall()
        {
            // enemyGap checks the kill counters 2 s after this call.
            StartCoroutine(enemyGap());
        }

        public void playerGapCall()
        {
            StartCoroutine(playerGap());
        }

        IEnumerator enemyGap()
        {
            yield return new WaitForSeconds(2f);

            // Completion needs every foot enemy and every copter counted as killed, and a level
            // that is not an escape level.
            if(Constants.enemiesKilled == Constants.totalEnemies && Constants.enemyCoptersKilled == Constants.totalEnemyCopters && !Constants.isEscapeLevel)
            {
                Constants.levelComplete = true;
                FindObjectOfType<hudscript>().DisplayLevelComplete();
            }
        }

        IEnumerator playerGap()
        {
            yield return new WaitForSeconds(2f);
            // DisplayLevelFailed does nothing here if the level was already won.
            FindObjectOfType<hudscript>().DisplayLevelFailed();
        }
    }
}
