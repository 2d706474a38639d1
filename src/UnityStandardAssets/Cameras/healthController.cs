/*
 * Tracks health for the player and for enemies, and ignores further damage for one second after
 * each accepted hit. healthDeduct lowers power, clamped at zero, and either alerts the enemy AI or
 * updates the player's HUD. On the first drop to zero it plays the death animation and starts a
 * delayed outcome: a failed level for the player, or a kill count and a possible level completion
 * for an enemy. The static Constants flags and counters carry level state between instances.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class healthController : MonoBehaviour
    {
        public float power =15;
        public bool isPlayer, isDead;
        /// <summary>
        /// Hit gate: true means damage is accepted; healthDeduct clears it and disableIsHit sets it
        /// again one second later.
        /// </summary>
        public bool isHit = true;
        /// <summary>
        /// The starting power, copied from power in Start.
        /// </summary>
        public float total_power;
        Animator anim;
        [HideInInspector]
        public hudscript hud;

        // Use this for initialization
        void Start()
        {
            anim = GetComponent<Animator>();
            total_power = power;
            hud = FindObjectOfType<hudscript>();
           
        }
        
        // Update is called once per frame
        void Update()
        {
           
        }
        
        public void healthDeduct(float damage)
        {
            if (isHit)
            {
                
                power -= damage;
                if (power < 0)
                {
                    power = 0;
                }
               
                if (!isPlayer)
                {
                    // Every non-player is expected to carry EnemyAI, since it is read without
                    // a check here.
                    gameObject.GetComponent<EnemyAI>().isAlert = true;
                }
                else
                {
                    hud.UpdatHealthBar(power);
                }

                isHit = false;

                anim.SetTrigger("hit");
                Invoke("disableIsHit", 1);
                // isDead keeps the death steps to a single run, even if a later hit lands on zero
                // health.
                if (power <= 0)
                {
                    if (!isDead)
                    {
                        isDead = true;
                        anim.SetTrigger("dead");


                        if (GetComponent<EnemyAI>())
                        {
                            GetComponent<EnemyAI>().enabled = false;
                        }


                        // Setting levelComplete on player death also stops EnemyGap from
                        // completing the level.
                        if (isPlayer && !Constants.levelComplete)
                        {
                            Constants.levelComplete = true;
                            StartCoroutine(PlayerGap());

                        }
                        else if (!isPlayer)
                        {
                            StartCoroutine(EnemyGap());
                        }
                    }

                }
            }
        }

        public void disableIsHit()
        {
            isHit = true;
        }


        IEnumerator PlayerGap()
        {
            hud.gameScreen.SetActive(false);
            yield return new WaitForSeconds(3);
            hud.DisplayLevelFailed();

        }

        IEnumerator EnemyGap()
        {
            yield return new WaitForSeconds(3);

            Constants.enemiesKilled++;
            // Completion needs an exact match on both enemy and copter counts and does not apply
            // on escape levels or once the level has ended.
            if (Constants.enemiesKilled == Constants.totalEnemies && !Constants.isEscapeLevel && Constants.enemyCoptersKilled == Constants.totalEnemyCopters && !Constants.levelComplete)
            {
                Constants.levelComplete = true;
                hud.reward = hud.reward + hud.levelReward;
                hud.DisplayLevelComplete();
            }
            // The enemy object is destroyed only after the 3-second wait, which leaves that time
            // for the death animation.
            Destroy(this.gameObject);
        }


    }
}
