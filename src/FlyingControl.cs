/*
 * Drives the player's flight, fire damage, weapon pickup and rifle fire, and switches which set of
 * on-screen controls is shown. Each frame, Update reads the static ThirdPersonCharacter.m_isFlying
 * flag, which FlyBtn sets, to choose the flying or on-foot controls. While canFly holds it moves
 * the player from input; otherwise it lets the player sink. An overlap test at the end of the
 * frame clears canFly on any contact. Weapon pickup needs GrabBtn to raise grabBtnClicked, which
 * the next OnTriggerStay inside a bat or rifle trigger consumes. The remaining public methods
 * enable or disable tagged hit colliders, or fire the rifle.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public class FlyingControl : MonoBehaviour
{
    /// <summary>
    /// Altitude ceiling for flight: the player climbs 0.02 per frame while its y is at or below
    /// this value, so it can end up to 0.02 above it.
    /// </summary>
    public float maxHieght;
    Animator animController;
    public float fwdSpeed = 10f;
    public float rotationSpeed = 100f;
    /// <summary>
    /// Distance sunk per frame while m_isFlying is set but canFly is false; it is not scaled by
    /// deltaTime, so 0.1 at 60 fps is 6 units per second.
    /// </summary>
    public float gravity = 0.1f;
    public Camera flyingCam, thirdPersonCam;
    public GameObject flyinControls, thirdPersonControls;
    public GameObject spriteEffect;
    public GameObject ActionButtons;

    public bool canFly;
    bool isColliding;
    /// <summary>
    /// Gate for fire damage: cleared on a hit and set again by fireHealthWait one second later, so
    /// standing in fire costs at most 5 health per second through this script.
    /// </summary>
    bool fireEffect = true;
    public GameObject baseballBat, rifle, batPickUpEffect,armCollider, robotBullet;
    public GameObject PunchBtn, KickBtn, BatHitBtn,ShootBtn,zoomBtn;
    bool riflePicked, batPicked;

    public GameObject crossHair,weaponSwitchBtn,dropRifleButton;
    /// <summary>
    /// Raised by GrabBtn and consumed by the next OnTriggerStay inside a bat or rifle trigger; if
    /// it is raised elsewhere it stays set, so the next weapon touched is picked up at once.
    /// </summary>
    public bool grabBtnClicked=false;
    public Transform bulletPoint;

    public Camera ZoomedCam;
    public GameObject outOfAmmoText;
    /// <summary>
    /// Decremented on every fire call, including empty ones, so it can drop below zero.
    /// </summary>
    public int rifleAmmo;

    // Use this for initialization
    void Start()
    {
        canFly = false;
        animController = GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // m_isFlying is a static field, so its value is the same for every instance that reads it.
        if (ThirdPersonCharacter.m_isFlying)
        {
            thirdPersonControls.SetActive(false);
            flyinControls.SetActive(true);
            ActionButtons.SetActive(false);

            if (canFly)
            {
                Debug.Log("Flying bUTTON plus");

                float forwardSpeed = CrossPlatformInputManager.GetAxis("Vertical") * fwdSpeed;
                float rotationy = CrossPlatformInputManager.GetAxis("Horizontal") * rotationSpeed;

                // The scaled input is multiplied by deltaTime, so fwdSpeed is units and
                // rotationSpeed degrees per second whatever the frame rate.
                forwardSpeed *= Time.deltaTime;
                rotationy *= Time.deltaTime;

                transform.Translate(0, 0, forwardSpeed);
                transform.Rotate(0, rotationy, 0);

                animController.SetBool("isFlying", true);

                // At 60 fps the 0.02 step adds 1.2 units per second of climb, on top of the input
                // movement.
                if (transform.position.y <= maxHieght)
                {
                    transform.Translate(0, 0.02f, 0);
                }
                
                // A kinematic body is not moved by physics forces or gravity, so only the scripted
                // movement applies in flight; the else branch hands the body back to physics.
                GetComponent<Rigidbody>().isKinematic = true;
                flyingCam.enabled = true;
                thirdPersonCam.enabled = true;

                ThirdPersonCharacter.detectGround = false;
            }
            else
            {
                Debug.Log("Flying bUTTON -");
                animController.SetBool("isFlying", false);
                GetComponent<Rigidbody>().isKinematic = false;
                transform.Translate(0, -gravity, 0);
                ThirdPersonCharacter.detectGround = true;
            }

        }
        else
        {
            flyinControls.SetActive(false);
            thirdPersonControls.SetActive(true);
            ActionButtons.SetActive(true);
        }
        // Runs every frame, flying or not: any collider within 0.9 of the capsule centre whose tag
        // is not Player clears canFly. Touching anything therefore ends flight, and the player
        // sinks through the else branch. A FlyBtn(true) made while still touching is cleared again
        // in the same frame.
        Collider[] hitColliders = Physics.OverlapSphere(this.transform.position + GetComponent<CapsuleCollider>().center, 0.9f );
        foreach (Collider c in hitColliders)
        {
            if(c.GetComponent<Collider>().tag != "Player")
            {
                canFly = false;
            }
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(this.transform.position + GetComponent<CapsuleCollider>().center + new Vector3(0, 0.1f, 0), 0.9f);
    }


    /// <summary>
    /// Turns on flight mode and sets whether the player actively flies; false leaves flight mode on
    /// but lets the player sink.
    /// </summary>
    public void FlyBtn(bool value)
    {
        ThirdPersonCharacter.m_isFlying = true;
        Debug.Log("Flying bUTTON");
        canFly = value;

    }

    /// <summary>
    /// A timeScale of 0 also stops deltaTime-scaled movement, Invoke delays and WaitForSeconds
    /// timers, including the ones in this class.
    /// </summary>
    void TimeScale()
    {
        Time.timeScale = 0;
    }

    void fireHealthWait()
    {
        fireEffect = true;
    }

    void OnTriggerEnter(Collider other)
    {
        
    }


    /// <summary>
    /// Leaving any non-building trigger clears isColliding; leaving a bat or rifle trigger hides
    /// the pick-up button that OnTriggerStay showed.
    /// </summary>
    void OnTriggerExit(Collider colInfo)
    {
        if (colInfo.gameObject.tag != "building")
        {
            isColliding = false;

        }
        if(colInfo.gameObject.tag == "bat"|| colInfo.gameObject.tag == "rifle")
        {
            weaponSwitchBtn.SetActive(false);
        }
    }

    void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag != "building")
        {
            isColliding = true;
        }

        // Damage goes through healthController, which has its own one-second hit gate on top of
        // this one.
        if(other.transform.CompareTag("fire")&& fireEffect)
        {
            fireEffect = false;
            GetComponent<healthController>().healthDeduct(5);
            GetComponent<Animator>().SetTrigger("hit");
            Invoke("fireHealthWait", 1);
        }

        if (other.transform.CompareTag("bat"))
        {
            
            weaponSwitchBtn.SetActive(true);

            if (grabBtnClicked)
            {
                dropRifleButton.SetActive(false);
                batPicked = true;
                riflePicked = false;
                grabBtnClicked = false;
                // The pickup effect is removed after 3 seconds and the weapon object at once, so
                // its trigger cannot start this branch again.
                GameObject effect = Instantiate(batPickUpEffect, other.transform.position, Quaternion.identity);
                Destroy(effect, 3);
                Destroy(other.gameObject);
                weaponSwitchBtn.SetActive(false);

                // Taking the bat puts away the rifle: the rifle, its cross-hair, the shoot button
                // and the drop-rifle button are hidden, and the punch collider and button are
                // swapped for the bat.
                batPicked = true;
                KickBtn.SetActive(true);
                PunchBtn.SetActive(false);
                ShootBtn.SetActive(false);
                BatHitBtn.SetActive(true);

                baseballBat.SetActive(true);
                armCollider.SetActive(false);
                crossHair.SetActive(false);
                rifle.SetActive(false);

            }
        }
        if (other.transform.CompareTag("rifle"))
        {
            weaponSwitchBtn.SetActive(true);

            if (grabBtnClicked)
            {
                // The rifle hides the melee buttons and shows ShootBtn and crossHair, which a
                // bat may have hidden.
                riflePicked = true;
                batPicked = false;
                grabBtnClicked = false;
                GameObject effect = Instantiate(batPickUpEffect, other.transform.position, Quaternion.identity);
                Destroy(effect, 3);
                Destroy(other.gameObject);
                weaponSwitchBtn.SetActive(false);

                Debug.LogError("rifle picked");

               
                PunchBtn.SetActive(false);
                KickBtn.SetActive(false);
                BatHitBtn.SetActive(false);
                ShootBtn.SetActive(true);
                crossHair.SetActive(true);
                rifle.SetActive(true);
                armCollider.SetActive(false);
                zoomBtn.SetActive(true);
                baseballBat.SetActive(false);
                dropRifleButton.SetActive(true);

            }
        }
    }



    public void HostageReleaseAnimationEvent()
    {
        GameObject.FindGameObjectWithTag("PizzaBoy").GetComponent<Animator>().SetBool("isIdle", true);
    }

    /// <summary>
    /// Each toggle looks up its tag on every call, so it acts only on the first object found with
    /// PlayerArm2 or PlayerLeg2.
    /// </summary>
    public void punchColliderEnable()
    {
        GameObject.FindGameObjectWithTag("PlayerArm2").GetComponent<BoxCollider>().enabled = true;
    }

    public void punchColliderDisable()
    {
        GameObject.FindGameObjectWithTag("PlayerArm2").GetComponent<BoxCollider>().enabled = false;
    }

    public void KickColliderEnable()
    {
        GameObject.FindGameObjectWithTag("PlayerLeg2").GetComponent<BoxCollider>().enabled = true;
    }

    public void KickColliderDisable()
    {
        GameObject.FindGameObjectWithTag("PlayerLeg2").GetComponent<BoxCollider>().enabled = false;
    }

    /// <summary>
    /// Unlike the single toggles, this checks that each tagged object exists first, so it can run
    /// when the bat or a limb is absent.
    /// </summary>
    public void DisableBothColliders()
    {

        if (GameObject.FindGameObjectWithTag("PlayerLeg2"))
        {
            GameObject.FindGameObjectWithTag("PlayerLeg2").GetComponent<BoxCollider>().enabled = false;
        }
        if (GameObject.FindGameObjectWithTag("PlayerArm2"))
        {
            GameObject.FindGameObjectWithTag("PlayerArm2").GetComponent<BoxCollider>().enabled = false;
        }
        if (GameObject.FindGameObjectWithTag("batCol") != null)
        {
            GameObject.FindGameObjectWithTag("batCol").GetComponent<BoxCollider>().enabled = false;
        }

    }


    /// <summary>
    /// The flag is read in OnTriggerStay, so the pickup happens on the next physics step while the
    /// player is inside a weapon trigger.
    /// </summary>
    public void GrabBtn()
    {
        grabBtnClicked = true;
        weaponSwitchBtn.SetActive(false);

    }

    /// <summary>
    /// Ammo is decremented before the check, so with rifleAmmo at 10 all 10 bullets fire and the
    /// shot after them shows the out-of-ammo text.
    /// </summary>
    public void bulletInstantiate()
    {
        rifleAmmo--;
        if(rifleAmmo >= 0)
        {
            RaycastHit hit;
            // The cross-hair's transform position is read as a screen point of ZoomedCam, so the
            // ray passes through whatever lies under the cross-hair.
            Ray ray = ZoomedCam.ScreenPointToRay(crossHair.transform.position);
            GameObject bullet = Instantiate(robotBullet, bulletPoint.position, bulletPoint.rotation);
            bullet.GetComponent<BulletScript>().fireSource = this.gameObject;
            // When the ray hits nothing within 10000, the bullet flies on the way the muzzle
            // points.
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000))
            {
                bullet.transform.LookAt(hit.point);
            }
            // Speed is 5000 times fixedDeltaTime, for example 100 units per second with a 0.02
            // fixed step; the bullet is removed after 5 seconds.
            bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * 5000 * Time.fixedDeltaTime;

            Destroy(bullet, 5);
        }
        else
        {
            // With the ammo spent, the drop-rifle button is shown again alongside the out-of-ammo
            // text.
            outOfAmmoText.SetActive(true);
            dropRifleButton.SetActive(true);
            StartCoroutine(AmmoTextDisableWait());
        }
        

    }

    /// <summary>
    /// Each empty shot starts its own timer, so the timer from an earlier shot can hide the text
    /// that a later shot showed.
    /// </summary>
    IEnumerator AmmoTextDisableWait()
    {
        yield return new WaitForSeconds(2);
        outOfAmmoText.SetActive(false);

    }



    public void batColliderEnabledAnimationEvent()
    {
        GameObject.FindGameObjectWithTag("batCol").GetComponent<BoxCollider>().enabled = true;
    }

    public void batColliderDisabledAnimationEvent()
    {
        GameObject.FindGameObjectWithTag("batCol").GetComponent<BoxCollider>().enabled = false;
    }


}
