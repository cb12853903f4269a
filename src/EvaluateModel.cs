using UnityEngine;

/// <summary>
/// A rating waiting on the road: it shows when the car passes PosX. An Evaluate of 100 is the fly
/// marker of a Fly road.
/// </summary>
public class EvaluateModel
{
	public int Evaluate;
	public bool HasTriggered;
	public float PosX;
}
