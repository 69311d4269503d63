/*
 * An empty class that holds only a parameterless constructor and no state.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GameCenterManager {
	public GameCenterManager(){}
}
