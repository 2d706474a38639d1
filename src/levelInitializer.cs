/*
 * Enables the first N level buttons, where N is gameData's current level; a current level of 3
 * unlocks indexes 0 to 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class levelInitializer : MonoBehaviour {

    public levelInfo[] levels;
	// Use this for initialization
	void Start () {
        int levsUnlocked = gameData.GetCurrentLevel();
        for(int i = 0;i < levsUnlocked; i++)
        {
            levels[i].GetComponent<Button>().interactable = true;
        }
    }
}
