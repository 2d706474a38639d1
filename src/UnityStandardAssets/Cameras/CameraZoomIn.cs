using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// The rifle's zoom state and the touch pad that looks around while not zoomed.
	/// </summary>
	public class CameraZoomIn : MonoBehaviour
	{
		public bool isZoomed;
		public GameObject touchToLookAround;
	}
}
