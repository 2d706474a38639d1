/*
 * Two queue orderings, round robin and priority, numbered from one.
 */
using UnityEngine;


public enum AdNetworkQueueType
{
	 RoundRobin = 1,
	 Priority = 2
}
