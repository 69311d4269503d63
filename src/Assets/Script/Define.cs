using UnityEngine;
/// <summary>
/// Direction.
/// </summary>
public enum Direction
{
	/// <summary>
	/// Unrelated to AnimationOrTween.Direction despite the shared name; values are pinned
	/// explicitly.
	/// </summary>
	up = 0,
	down = 1,
	left = 2,
	right = 3
}
/// <summary>
/// Game model.
/// </summary>
public enum GameModel
{
	Classic = 0,
	Checkpoint = 1
}
