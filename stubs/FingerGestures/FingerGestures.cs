// Stand-in for the FingerGestures plug-in's FingerGestures: the global finger events. Headless: the
// player raises them through RaiseFingerDown.
using UnityEngine;

public class FingerGestures : MonoBehaviour
{
	public delegate void FingerDownEventHandler( int fingerIndex, Vector2 fingerPos );

	public static event FingerDownEventHandler OnFingerDown;

	/// <summary>
	/// Stand-in entry: a finger touches the screen at pos (screen pixels).
	/// </summary>
	public static void RaiseFingerDown( int fingerIndex, Vector2 fingerPos )
	{
		if( OnFingerDown != null )
			OnFingerDown( fingerIndex, fingerPos );
	}
}
