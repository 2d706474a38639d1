using UnityEngine;

/// <summary>
/// An enemy marker in a level definition: where one enemy spawns and its chase and attack ranges.
/// </summary>
public class enemyData : MonoBehaviour
{
	public float followDistance;
	public float attackThreshold;
}
