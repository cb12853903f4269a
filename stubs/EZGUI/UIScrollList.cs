// Stand-in for the EZ GUI plug-in's UIScrollList: a list whose items are copies of a prefab placed
// under the list.
using UnityEngine;

public class UIScrollList : MonoBehaviour
{
	/// <summary>
	/// Copies prefab as a child of the list and returns the copy's UIListItem.
	/// </summary>
	public UIListItem CreateItem( GameObject prefab )
	{
		GameObject go = (GameObject)Object.Instantiate( prefab );
		go.transform.parent = transform;
		return go.GetComponent<UIListItem>();
	}
}
