/*
 * Declares two serializable enums and an adapter that wraps a ForceHandler so it can be passed
 * where an Action<Vector3> is expected, forwarding each force vector to it.
 */
using System;

[System.Serializable]
public enum MovementTransferOnJump {
    None,
    InitTransfer,
    PermaTransfer,
    PermaLocked
}

[System.Serializable]
public enum MyEvents {
    CHANGE_COLOR,
    JUMP,
    /// <summary>
    /// LENGTH takes the value 2, the number of members declared before it.
    /// </summary>
    LENGTH
}

namespace CompilerGenerated {
	[Serializable]
	sealed class ForceDelegateAdapter
	{
		protected ForceHandler Target;

		public ForceDelegateAdapter(ForceHandler from)
		{
			Target = from;
		}

		public void Invoke(UnityEngine.Vector3 force)
		{
			Target.Invoke(force);
		}
		public static Action<UnityEngine.Vector3> Adapt(ForceHandler from)
		{
			// The returned Action is bound to a new adapter, so calling it runs the wrapped
			// handler.
			return new Action<UnityEngine.Vector3>(new ForceDelegateAdapter(from).Invoke);
		}
	}
}
