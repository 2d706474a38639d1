/*
 * After a trigger entry, waits three seconds, then loads the level named by LevelName.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]

public class Teleport : MonoBehaviour 
{
    public string LevelName;

    public IEnumerator OnTriggerEnter()
    {
        yield return new WaitForSeconds(3);
        Application.LoadLevel(LevelName);

    }
}
