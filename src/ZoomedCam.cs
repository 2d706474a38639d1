using UnityEngine;

public class ZoomedCam : MonoBehaviour
{
    /// <summary>
    /// Public so Unity serializes it; nothing in this class reads it.
    /// </summary>
    public Camera ZoomCam;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
