using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class levelInfo : MonoBehaviour {
    public GameObject openState, closedState;
    public int levelNumb;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    /// <summary>
    /// Level numbers come from levelNumb, so each button must hold its own level.
    /// </summary>
    public void StartGame()
    {
        FindObjectOfType<menus>().btnClicked.Play();
        Constants.selectedLevel = levelNumb;
        SceneManager.LoadSceneAsync("LoadingScene");
    }
}
