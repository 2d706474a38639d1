/*
 * Fires one robot bullet from bulletPoint at whatever the crosshair ray from mainCamera hits
 * within 10000 units, and turns this object to face that point; with no hit, nothing is fired.
 */
using UnityEngine;
using UnityEngine.UI;
using Opsive.ThirdPersonController.Input;

namespace UnityStandardAssets.Cameras {
    public class instantiateBullet : MonoBehaviour
    {
        public GameObject robotBullet;
        public Transform bulletPoint;
        public GameObject crossHair;
        public Camera mainCamera;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void bulletInstantiate()
        {
            RaycastHit hit;
            Ray ray = mainCamera.ScreenPointToRay(crossHair.transform.position);
            
            if (Physics.Raycast(ray.origin, ray.direction, out hit, 10000f))
            {
                GameObject go = Instantiate(robotBullet, bulletPoint.position, bulletPoint.rotation);
                go.GetComponent<BulletScript>().fireSource = gameObject;
                go.transform.LookAt(hit.point);
                transform.LookAt(hit.point);
                // Speed is 5000 times the fixed step, or 100 units per second at a 0.02 s step;
                // the bullet is removed after 5 s.
                go.GetComponent<Rigidbody>().velocity = go.transform.forward * 5000 * Time.fixedDeltaTime;
                Destroy(go, 5f);
            }
        }
    }
}
