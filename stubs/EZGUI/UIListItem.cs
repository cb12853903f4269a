// Stand-in for the EZ GUI plug-in's UIListItem: a button that is an item of a UIScrollList.
using UnityEngine;

public class UIListItem : UIButton
{
}
