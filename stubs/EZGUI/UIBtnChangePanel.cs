// Stand-in for the EZ GUI plug-in's UIBtnChangePanel: a UIButton that, when tapped, brings in the
// panel named panel through panelManager before calling its method.
using UnityEngine;

public class UIBtnChangePanel : UIButton
{
	public UIPanelManager panelManager;
	public string panel = "";

	public override void Tap()
	{
		if( panelManager != null )
			panelManager.BringIn( panel );
		
		base.Tap();
	}
}
