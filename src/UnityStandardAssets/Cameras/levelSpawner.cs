/*
 * Builds the gameplay level from data. The level's details prefab is loaded from Resources by the
 * selected level number, and the selected character, finish marker, briefing camera, bat, rifle
 * and instruction text are placed or filled from it. One enemy is created per enemy marker, with
 * that marker's chase and attack ranges. The HUD's countdown and the player's health come from the
 * same data. Start first resets the kill counters and completion flag, because these static
 * Constants fields survive scene loads.
 */
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController;
using UnityEngine.AI;

namespace UnityStandardAssets.Cameras
{
    public class levelSpawner : MonoBehaviour
    {


        public levelDetails levelDef;
        public GameObject[] Player;
        public GameObject Enemy, EnemyCopter;
        hudscript hud;
        public int currentLvl;
        public Text instructions;
        public GameObject Fire, FireLvl9;
        public Transform finish;

        public GameObject BatObj, RifleObj;

        public int currentFinishPointIndex;

        public GameObject missionDetailCam;

        public GameObject Warehouse,City;

        private void Awake()
        {
            // Awake activates only the selected character, before any Start runs; the others keep
            // their scene state.
            Player[Constants.selectedCharacter].gameObject.SetActive(true);
        }

        void Start()
        {
            Constants.enemiesKilled = 0;
            Constants.enemyCoptersKilled = 0;
            Constants.levelComplete = false;

            hud = FindObjectOfType<hudscript>();


            Spawning();

        }
        // Update is called once per frame
        void Update()
        {
        }

        public void Spawning()
        {
            // For level 7 this loads the resource at LevelDetails/lvl7 and casts it to
            // levelDetails.
            levelDef = Resources.Load("LevelDetails/lvl" + Constants.selectedLevel, typeof(levelDetails)) as levelDetails;
            Player[Constants.selectedCharacter].transform.position = levelDef.player.position;
            Player[Constants.selectedCharacter].transform.rotation = levelDef.player.rotation;

            if (levelDef.enemies != null)
            {
                // Sets the total that enemyGap compares with enemiesKilled.
                Constants.totalEnemies = levelDef.enemies.Length;
            }
            if (levelDef.FinishPoint != null)
            {
                // Only the marker at currentFinishPointIndex is used.
                finish.transform.position = levelDef.FinishPoint[currentFinishPointIndex].transform.position;
            }

                GameObject.Find("MissionDetailsCamera").GetComponent<SmoothFollow>().target = Player[Constants.selectedCharacter].gameObject.transform;
            // Written here, before the HUD starts its timer at the end of the intro, so the
            // countdown uses the level's own length.
            hud.totalTime = levelDef.timer;

            Constants.isEscapeLevel = levelDef.isEscapelevel;
            
                foreach (enemyData newEnemy in levelDef.enemies)
            {
                GameObject go = Instantiate(Enemy);
                go.gameObject.transform.position = newEnemy.gameObject.transform.position;
                go.gameObject.transform.rotation = newEnemy.gameObject.transform.rotation;
                go.GetComponent<NavMeshAgent>().enabled = true;
                go.GetComponent<EnemyAI>().chaseRange = newEnemy.followDistance;
                go.GetComponent<EnemyAI>().attackRange = newEnemy.attackThreshold;


            }
            


            missionDetailCam.transform.position = levelDef.InitialCameraPos.position;
            missionDetailCam.transform.rotation = levelDef.InitialCameraPos.rotation;

            BatObj.transform.position = levelDef.BatPos.position;
            RifleObj.transform.position = levelDef.RiflePos.position;

            instructions.text = levelDef.mainString;
            Player[Constants.selectedCharacter].GetComponent<healthController>().power = levelDef.playerHealth;

        }
    }
}
