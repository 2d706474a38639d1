using UnityEngine;
using UnityEngine.UI;

public class missionInfo : MonoBehaviour {

    public int missionNum;

    // Use this for initialization
    void Start () {
		
	}
	

	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Records the chosen mission so hudscript can tell if it is the newest unlocked one.
    /// </summary>
    public void missionStart()
    {
        Constants.selectedMission = missionNum;
    }
}
