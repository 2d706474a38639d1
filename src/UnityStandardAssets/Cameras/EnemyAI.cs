using UnityEngine;
using UnityEngine.AI;

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// The player inside chaseRange alerts the enemy; alerted, it chases the player, and inside attackRange
	/// it attacks. Patrolling while not alerted is RandomWaypoints' work.
	/// </summary>
	public class EnemyAI : MonoBehaviour
	{
		public float chaseRange;
		public float attackRange;
		public bool isAlert;

		void Update()
		{
			GameObject player = GameObject.FindGameObjectWithTag("Player");
			if (player == null)
			{
				return;
			}
			float distance = Vector3.Distance(transform.position, player.transform.position);
			if (distance <= chaseRange)
			{
				isAlert = true;
			}
			if (!isAlert)
			{
				return;
			}
			GetComponent<NavMeshAgent>().SetDestination(player.transform.position);
			if (distance <= attackRange)
			{
				transform.LookAt(player.transform.position);
				GetComponent<Animator>().SetTrigger("attack");
				// healthController's one-second immunity paces the hits.
				player.GetComponent<healthController>().healthDeduct(5);
			}
		}
	}
}
