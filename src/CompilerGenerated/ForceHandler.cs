/*
 * Declares a delegate type for methods that take a single force vector and return nothing.
 */
namespace CompilerGenerated {
	public delegate void ForceHandler(UnityEngine.Vector3 force);
}
