using UnityEngine;

/// <summary>
/// A tutorial event waiting on the road: it fires when the car passes PosX.
/// </summary>
public class BirdEventModel
{
	public string EventName;
	public bool IsSlow;
	public bool HasTriggered;
	public bool NoText;
	public float PosX;
}
