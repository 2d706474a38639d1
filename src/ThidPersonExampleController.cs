/*
 * Each frame, this moves a CharacterController relative to the main camera from the CnControls
 * axes, turns the character to face its movement, and sets the walk or idle animator trigger.
 * bulletInstantiate casts a ray through the crosshair's screen position and, on a hit within 10000
 * units, spawns a bullet at bulletPoint aimed at that point, with this object as its fireSource.
 * OnEnable must find an object tagged MainCamera before Update runs.
 */
using UnityEngine;
using UnityStandardAssets.Cameras;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{

    private float evrerio;

    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;
    private Vector3 movementVector;
    public float speed;

    public GameObject robotBullet;
    public Transform bulletPoint;

    public GameObject crossHair;

    public Camera mainCamera;

    void OnEnable()
    {
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
        _mainCameraTransform = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<Transform>();
    }
    public float MovementSpeed = 10.0f;

    // Use this for initialization
    public void Start()
    {

    }
    // Update is called once per frame
    public void Update()
    {
        var axis = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));
        movementVector = Vector3.zero;
        if (axis.sqrMagnitude > 0)
        {
            // Input is turned by the camera's rotation, then flattened and normalized, so camera
            // pitch does not tilt or slow movement.
            movementVector = _mainCameraTransform.TransformDirection(axis);
            movementVector.y = 0;
            movementVector.Normalize();
            _transform.forward = movementVector;
            gameObject.GetComponent<Animator>().SetTrigger("walk");
            playWalkSound();
        }
        else
        {
            stopWalkSound();
            gameObject.GetComponent<Animator>().SetTrigger("idle");
        }
        // Gravity is added after normalizing so the character keeps falling, and the move for the
        // frame is this vector times deltaTime.
        movementVector += Physics.gravity;
        _characterController.Move(movementVector * Time.deltaTime);
    }

    public void playWalkSound()
    {
    }

    public void stopWalkSound()
    {
    }

    public void playAttackSound()
    {

    }

    public void bulletInstantiate()
    {
        RaycastHit hit;
        Ray raycast = mainCamera.ScreenPointToRay(crossHair.transform.position);
        if (Physics.Raycast(raycast.origin, raycast.direction, out hit, 10000))
        {
            GameObject bulletObject = Instantiate(robotBullet, bulletPoint.position, bulletPoint.rotation);
            bulletObject.GetComponent<BulletScript>().fireSource = gameObject;
            bulletObject.transform.LookAt(hit.point);
            transform.LookAt(hit.point);
            // The speed is 5000 times fixedDeltaTime, which at Unity's default step of 0.02 is 100
            // units per second.
            bulletObject.GetComponent<Rigidbody>().velocity = bulletObject.transform.forward * 5000 * Time.fixedDeltaTime;
            Destroy(bulletObject, 5);
        }
    }
}
