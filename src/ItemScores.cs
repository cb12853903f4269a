using UnityEngine;

/// <summary>
/// An item on the road (RoadBuilder's Items/MDL_Items_01..08). The car picks it up when it comes
/// within reach (a wider one while the profile's magnet is open), on the road or in a jump; the
/// item adds to the run's totals by its kind, shows the pickup effect (GoldEffPoint) when effects
/// are on, and runs to GoldPoint before it goes. While Running it is not recycled.
/// Kinds, by the number in the item's name: 01 a coin, 02 to 06 a black, blue, green, purple or red
/// stone, 07 the special item (50 coins), 08 a coin bag (10 coins; the small version's stand-in for
/// every stone).
/// </summary>
public class ItemScores : MonoBehaviour {
	
	public bool Running;
	public GameObject GoldPoint;
	public GameObject GoldEffPoint;
	
	private const float PickDistance = 1.5f;	//拾取距离
	private const float MagnetDistance = 6f;	//磁铁打开时的拾取距离
	private const float RunTime = 0.5f;			//飞向GoldPoint的时间
	private float curTime;
	
	void Update ()
	{
		if(StaticInfo.IsGamePause)
		{
			return ;
		}
		GameObject item = transform.root.gameObject;
		if(Running)
		{
			curTime += Time.deltaTime;
			item.transform.position = Vector3.Lerp(item.transform.position , GoldPoint.transform.position , curTime / RunTime);
			if(curTime >= RunTime)
			{
				Destroy(item);
			}
			return ;
		}
		Vector3 d = StaticInfo.Player.transform.position - transform.position;
		float reach = StaticInfo.Profile.isOpenMagnet ? MagnetDistance : PickDistance;
		if(Mathf.Abs(d.x) < reach && Mathf.Abs(d.y) < reach)
		{
			AddScore(ItemId(item.name));
			if(StaticInfo.Profile.isOpenEffect)
			{
				GameObject eff = Instantiate(GoldEffPoint , transform.position , Quaternion.identity) as GameObject;
				Destroy(eff , 1f);
			}
			Running = true;
			curTime = 0;
		}
	}
	
	/// <summary>
	/// The item number from the prefab name (MDL_Items_03(Clone) gives 3); a plain coin when the name
	/// has none.
	/// </summary>
	int ItemId(string itemName)
	{
		int id = 1;
		int i = itemName.IndexOf("MDL_Items_");
		if(i >= 0 && itemName.Length >= i + 12)
		{
			if(!int.TryParse(itemName.Substring(i + 10 , 2) , out id))
			{
				id = 1;
			}
		}
		return id;
	}
	
	void AddScore(int id)
	{
		switch (id) {
			case 2:
				StaticInfo.CurrentBlack++ ;
				break;
			case 3:
				StaticInfo.CurrentBlue++ ;
				break;
			case 4:
				StaticInfo.CurrentGreen++ ;
				break;
			case 5:
				StaticInfo.CurrentPurple++ ;
				break;
			case 6:
				StaticInfo.CurrentRed++ ;
				break;
			case 7:
				StaticInfo.CurrentCoins += 50;
				break;
			case 8:
				StaticInfo.CurrentCoins += 10;
				break;
			default:
				StaticInfo.CurrentCoins += 1;
				break;
		}
	}
}
