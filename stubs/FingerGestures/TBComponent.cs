// Stand-in for the FingerGestures plug-in's TBComponent: the base of the toolbox gesture components
// (TBTap, TBLongPress). It keeps the finger of the last gesture and sends the gesture's message.
using UnityEngine;

public class TBComponent : MonoBehaviour
{
	public delegate void EventHandler<T>( T sender ) where T : TBComponent;

	/// <summary>
	/// A message to send when the gesture happens: the method to call, on target or, when target
	/// is not set, on this component's object.
	/// </summary>
	[System.Serializable]
	public class Message
	{
		public string methodName;
		public GameObject target;

		public Message( string methodName )
		{
			this.methodName = methodName;
		}
	}

	int fingerIndex = -1;
	Vector2 fingerPos;

	public int FingerIndex
	{
		get { return fingerIndex; }
		protected set { fingerIndex = value; }
	}

	public Vector2 FingerPos
	{
		get { return fingerPos; }
		protected set { fingerPos = value; }
	}

	protected bool Send( Message msg )
	{
		if( !enabled )
			return false;
		
		GameObject target = msg.target;
		if( target == null )
			target = gameObject;
		
		target.SendMessage( msg.methodName, SendMessageOptions.DontRequireReceiver );
		return true;
	}
}
