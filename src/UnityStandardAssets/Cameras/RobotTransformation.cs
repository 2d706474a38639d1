using UnityEngine;

namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// Whether the hero is transformed, and into what ("bike", "car" or "heli"); the HUD shows the matching
	/// controls.
	/// </summary>
	public class RobotTransformation : MonoBehaviour
	{
		public static bool isTransformed;
		public static string transformationMode;
	}
}
