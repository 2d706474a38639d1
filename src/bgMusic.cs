using UnityEngine;
using UnityEngine.SceneManagement;

public class bgMusic : MonoBehaviour
{
    Scene sceneLoaded;

    // Start is called before the first frame update
    void Start()
    {
        sceneLoaded = SceneManager.GetActiveScene();

        // Build index 0, or -1 for scenes outside the build list, keeps this object across loads
        // unless one is kept already; others destroy it.
        if (sceneLoaded.buildIndex < 1 && FindObjectsOfType<bgMusic>().Length == 1)
        {
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
