using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// A fired bullet: what it hits loses 5 health, unless it is the one that fired it.
	/// </summary>
	public class BulletScript : MonoBehaviour
	{
		public GameObject fireSource;

		void OnCollisionEnter(Collision collision)
		{
			if (collision.gameObject == fireSource)
			{
				return;
			}
			if (collision.gameObject.GetComponent<healthController>())
			{
				collision.gameObject.GetComponent<healthController>().healthDeduct(5);
			}
			Destroy(gameObject);
		}
	}
}
