// Stand-in for the EZ GUI plug-in's UIButton: a button that, when tapped, calls the method named
// methodToInvoke on scriptWithMethodToInvoke. Headless: Tap() is the tap.
using System.Reflection;
using UnityEngine;

public class UIButton : MonoBehaviour
{
	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	public float width;
	public float height;

	/// <summary>
	/// Copies another button onto this one: its size, its callback and its name.
	/// </summary>
	public void Copy( UIButton b )
	{
		width = b.width;
		height = b.height;
		scriptWithMethodToInvoke = b.scriptWithMethodToInvoke;
		methodToInvoke = b.methodToInvoke;
		name = b.name;
	}

	/// <summary>
	/// Stand-in entry for a tap: calls methodToInvoke, public or not, with no arguments, on
	/// scriptWithMethodToInvoke, as EZ GUI does. Nothing happens without a script.
	/// </summary>
	public virtual void Tap()
	{
		if( scriptWithMethodToInvoke == null )
			return;
		
		for( System.Type t = scriptWithMethodToInvoke.GetType(); t != null; t = t.BaseType )
		{
			MethodInfo m = t.GetMethod( methodToInvoke, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly, null, System.Type.EmptyTypes, null );
			if( m != null )
			{
				m.Invoke( scriptWithMethodToInvoke, BindingFlags.DoNotWrapExceptions, null, null, null );
				return;
			}
		}
		Debug.Log( "UIButton " + name + ": no method " + methodToInvoke + " on " + scriptWithMethodToInvoke.GetType().Name );
	}
}
