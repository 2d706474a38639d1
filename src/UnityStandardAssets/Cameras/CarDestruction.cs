using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// An enemy car that the robot destroys by ramming it.
	/// </summary>
	public class CarDestruction : MonoBehaviour
	{
		public bool isDestroyed;

		public void Destroy(GameObject destroyer)
		{
			isDestroyed = true;
			Object.Destroy(gameObject, 1f);
		}
	}
}
