/*
 * Sends a NavMeshAgent to randomly chosen waypoints, taken from the children of the scene object
 * named Waypoints. Start fills the array and sets the first target. A coroutine then checks every
 * frame whether the agent is within its stopping distance of the target, and if so picks the next
 * random target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class heliRandomPatrol : MonoBehaviour
{

    public GameObject[] waypoints;
    int currentWp;
    public float acuuracyWp = 5f;
    public bool isPatroling;

    // Use this for initialization
    void Start()
    {
        waypoints = new GameObject[GameObject.Find("Waypoints").transform.childCount];

        for(int i=0; i< GameObject.Find("Waypoints").transform.childCount; i++)
        {
            waypoints[i] = GameObject.Find("Waypoints").transform.GetChild(i).gameObject;
        }

        isPatroling = true;
        // Random.Range with integers excludes the upper bound, so any index from 0 to Length - 1
        // can be chosen, including the current one.
        currentWp = Random.Range(0, waypoints.Length);
        gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(waypoints[currentWp].transform.position);
        Debug.LogError(currentWp);
        StartCoroutine(CivillianMovem());
    }

    IEnumerator CivillianMovem()
    {
        while (true)
        {
            if (waypoints.Length > 0 && Vector3.Distance(transform.position, waypoints[currentWp].transform.position) <= gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().stoppingDistance)
            {
                Debug.LogError("checkpoint reached");
                // If this picks the same waypoint again, it is drawn anew on the next frame,
                // because the agent is still within stopping distance.
                currentWp = Random.Range(0, waypoints.Length);

                if (gameObject.GetComponent<Animator>())
                {
                    gameObject.GetComponent<Animator>().SetTrigger("walk");
                }

                gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(waypoints[currentWp].transform.position);
            }

            yield return new WaitForEndOfFrame();
        }
    }



}
