// Stand-in for the EZ GUI plug-in's UIProgressBar: a bar whose Value runs from 0 to 1.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	[SerializeField] float value;

	/// <summary>
	/// The filled part, kept between 0 and 1 as EZ GUI does.
	/// </summary>
	public float Value
	{
		get { return value; }
		set { this.value = Mathf.Clamp01( value ); }
	}
}
