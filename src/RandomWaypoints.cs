/*
 * Sends a NavMesh agent wandering between randomly picked children of the scene object named
 * "Waypoints". Start collects those children once and picks a first target. A coroutine then runs
 * every frame, steering the agent and choosing a new random target on arrival. When an EnemyAI
 * component is attached, wandering pauses while its isAlert flag is set.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections;

public class RandomWaypoints : MonoBehaviour
{
	
	public GameObject[] waypoints;
	public int currentWaypoint;
	NavMeshAgent agent;
	Animator anim;
	
	
	void Start () {
		agent = GetComponent<NavMeshAgent>();
		anim = GetComponent<Animator>();
		
		waypoints = new GameObject[GameObject.Find("Waypoints").transform.childCount];
		for (int i = 0; i < GameObject.Find("Waypoints").transform.childCount; i++)
		{
			waypoints[i] = GameObject.Find("Waypoints").transform.GetChild(i).gameObject;
		}
		
		
		// The int overload of Random.Range excludes its upper bound, so the index runs from 0 to
		// Length-1.
		currentWaypoint = Random.Range(0, waypoints.Length);

		StartCoroutine(CivillianMovem());
	}
	IEnumerator CivillianMovem()
	{
		while (true)
		{
			
			if (waypoints.Length > 0)
			{
				if(gameObject.GetComponent<UnityStandardAssets.Cameras.EnemyAI>() != null)
				{
					
					if(!gameObject.GetComponent<UnityStandardAssets.Cameras.EnemyAI>().isAlert)
					{
						
						
						agent.SetDestination(waypoints[currentWaypoint].transform.position);
						
						if(gameObject.GetComponent<Animator>())
						{
							gameObject.GetComponent<Animator>().SetTrigger("walk");
						}
						
						
						
						
						// Arrival counts once the agent is within its stoppingDistance, and the
						// new pick may repeat the same waypoint.
						if (Vector3.Distance(waypoints[currentWaypoint].transform.position, transform.position) <= agent.stoppingDistance)
						{
								currentWaypoint = Random.Range(0, waypoints.Length);  // goto a random waypoint.
						}
					}
				}else
				{
					agent.SetDestination(waypoints[currentWaypoint].transform.position);
					
					if (Vector3.Distance(waypoints[currentWaypoint].transform.position, transform.position) <= agent.stoppingDistance)
					{
							currentWaypoint = Random.Range(0, waypoints.Length);  // goto a random waypoint.
					}
				}
				
				
			}
			yield return new WaitForEndOfFrame();
			
		}
		
	}
	
	
		
}
