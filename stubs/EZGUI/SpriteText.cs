// Stand-in for the EZ GUI plug-in's SpriteText: a text label. Headless: it keeps the text and its
// layout settings, and reports every text set through TextChanged.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	/// <summary>
	/// Stand-in event: raised each time Text is set, so the player can print it.
	/// </summary>
	public static System.Action<SpriteText> TextChanged;

	public float characterSpacing = 1f;
	public float maxWidth = 0;

	[SerializeField] string text = "";
	[SerializeField] float characterSize = 1f;

	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			if( TextChanged != null )
				TextChanged( this );
		}
	}

	public void SetCharacterSize( float size )
	{
		characterSize = size;
	}
}
