/*
 * When this collides with something tagged EnemyRobot, it fires that object's hit trigger, takes 5
 * health through its healthController, plays a random collision sound, and spawns a sparkle that
 * lasts one second at each contact point.
 */
namespace UnityStandardAssets.Cameras
{
    using UnityEngine;

    public class playerWeapon : MonoBehaviour
    {
        public GameObject[] sparkle1;
        public AudioSource[] collisionSounds;

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnCollisionEnter(Collision other)
        {
            if (other.collider.tag == "EnemyRobot")
            {
                other.gameObject.GetComponent<Animator>().SetTrigger("hit");

                other.gameObject.GetComponent<healthController>().healthDeduct(5f);
                // Integer Random.Range gives 0 to 2 here, so both arrays need at least three
                // entries.
                int index = Random.Range(0,3);
                collisionSounds[index].Play();
                int indexSparkle = Random.Range(0, 3);
                foreach (ContactPoint contact in other.contacts)
                {
                    GameObject sparkle = Instantiate(sparkle1[indexSparkle], contact.point, Quaternion.identity);
                    Destroy(sparkle, 1f);
                }
            }
        }
    }
}
