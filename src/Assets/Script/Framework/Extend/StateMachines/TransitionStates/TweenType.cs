using UnityEngine;
using StateMachines;
/// <summary>
/// Tween obj type.
/// </summary>
public enum TweenObjType
{
	Rotation, // Rotation
	Position,// Position
	Scale,   // Scale
}

/// <summary>
/// Tween type.
/// </summary>
public enum TweenType
{
	/// <summary>
	/// Implicit values 0 to 2; reordering changes what stored numbers mean.
	/// </summary>
	Once,
	Loop,
	PingPong
}
