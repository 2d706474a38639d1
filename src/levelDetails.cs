using UnityEngine;

/// <summary>
/// Per-level data loaded from Resources by levelSpawner: spawn points, timer, enemies, health and
/// camera start.
/// </summary>
public class levelDetails : MonoBehaviour
{
    public Transform player;
    public float timer;
    public GameObject[] FinishPoint;
    public Transform PizzaBoy;

    /// <summary>
    /// Its length sets the kill count needed to finish the level.
    /// </summary>
    public enemyData[] enemies;

    public float playerHealth;
    public bool isEscapelevel;
    public string mainString;
    public Transform InitialCameraPos;

    public Transform BatPos;
    public Transform RiflePos;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
