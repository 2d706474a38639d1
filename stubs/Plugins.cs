// Stand-ins for the store-only plug-ins that the game uses (in no package registry): the two touch-input
// managers read the axes that the host sets, the joystick only holds its switch, the third-person character
// stands a falling hero on the ground (y 0) and ends its flight, the camera follows its target, and the fader
// is a switch for the HUD.
using System.Collections.Generic;
using UnityEngine;

namespace CnControls
{
	public static class CnInputManager
	{
		public static float GetAxis(string axisName) { return World.axes.GetValueOrDefault(axisName); }
	}
}

namespace UnityStandardAssets.CrossPlatformInput
{
	public static class CrossPlatformInputManager
	{
		public static float GetAxis(string name) { return World.axes.GetValueOrDefault(name); }
	}
}

public class EasyJoystick : MonoBehaviour
{
	public bool isActivated = true;
}

namespace UnityStandardAssets.Characters.ThirdPerson
{
	public class ThirdPersonCharacter : MonoBehaviour
	{
		public static bool m_isFlying;
		public static bool detectGround = true;

		// While it looks for the ground, a hero that has dropped below it lands there.
		void Update()
		{
			if (!detectGround || transform.position.y >= 0f) return;
			transform.position = new Vector3(transform.position.x, 0f, transform.position.z);
			m_isFlying = false;
		}
	}
}

namespace UnityStandardAssets.Cameras
{
	// Keeps behind and above its target, looking at it.
	public class SmoothFollow : MonoBehaviour
	{
		public Transform target;

		void LateUpdate()
		{
			if (!target) return;
			transform.position = target.position - target.forward * 10f + Vector3.up * 5f;
			transform.LookAt(target.position);
		}
	}
}

namespace Opsive.ThirdPersonController.UI
{
	public class ImageFader : MonoBehaviour { }
}

namespace Opsive.ThirdPersonController.Input { }

namespace UnityEngine.Networking { }
