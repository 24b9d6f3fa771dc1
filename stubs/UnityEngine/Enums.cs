// Stand-in for Unity's RuntimePlatform, TouchPhase, ForceMode and CollisionDetectionMode enums.
namespace UnityEngine
{
	/// <summary>
	/// Only four of Unity's platforms are defined here, each with Unity's number.
	/// </summary>
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum ForceMode
	{
		Force = 0,
		Acceleration = 5,
		Impulse = 1,
		VelocityChange = 2
	}

	public enum CollisionDetectionMode
	{
		Discrete,
		Continuous,
		ContinuousDynamic
	}
}
