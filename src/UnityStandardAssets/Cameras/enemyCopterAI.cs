namespace UnityStandardAssets.Cameras
{
	/// <summary>
	/// The enemy copter's AI: it chases and attacks as EnemyAI does; heliRandomPatrol moves it between
	/// waypoints.
	/// </summary>
	public class enemyCopterAI : EnemyAI
	{
	}
}
