using UnityEngine;
using UnityEngine.UI;

public class missionInitializer : MonoBehaviour {

    public missionInfo[] missions;
    private int currentMission;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Rechecked every frame; missions array must hold at least the saved mission count.
		currentMission = gameData.GetCurrentMission();
		for (int i = 0;i< currentMission;i++)
		{
			missions[i].gameObject.GetComponent<Button>().interactable=true;
		}
	}
}
