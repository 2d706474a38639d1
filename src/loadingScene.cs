using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Intermediate scene: it only starts the async load of the gameplay scene, so the gameplay scene
/// reloads cleanly on retry.
/// </summary>
public class loadingScene : MonoBehaviour {

	// Use this for initialization
	void Start () {
        SceneManager.LoadSceneAsync("ArmyRobotGamePlay");
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
