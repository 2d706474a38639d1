using UnityEngine;


public interface AMNetworkResponseInterface
{

	/**
	 * This tells you which sceneID and scene is needed to complete the oncoming ad request.
	 */
	void OnRequestSucceedWithScene (RequestedAdType requestedAdType, int sceneID, CAScene scene);

	/// <summary>
	/// Carries the same ad type and scene ID as the success callback, but no scene.
	/// </summary>
	void OnRequestFailed (RequestedAdType requestedAdType, int sceneID);
}
