// Stand-in for the EZ GUI plug-in's UIPanelManager: its child objects are its panels, and bringing
// one in shows it and hides the others.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	/// <summary>
	/// Activates the child named panelName and deactivates the other children. Does nothing when
	/// no child has that name.
	/// </summary>
	public void BringIn( string panelName )
	{
		Transform found = null;
		for( int i = 0; i < transform.childCount; i++ )
		{
			if( transform.GetChild( i ).name == panelName )
				found = transform.GetChild( i );
		}
		if( found == null )
			return;
		
		for( int i = 0; i < transform.childCount; i++ )
		{
			Transform child = transform.GetChild( i );
			child.gameObject.SetActiveRecursively( child == found );
		}
	}
}
