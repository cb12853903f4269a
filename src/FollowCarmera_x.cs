using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps its object over the player's car on x, as the camera follows it (the UFO under
/// RoadBuilder's UFOPoint rides along this way). UFO_Attack strikes the road a distance ahead of
/// the car: when the car reaches that spot on the road it is hurt; a car in the air or flying
/// passes unharmed.
/// </summary>
public class FollowCarmera_x : MonoBehaviour {
	
	//攻击点
	private List<float> attackList = new List<float>();
	
	void Update ()
	{
		if(StaticInfo.Player == null || StaticInfo.IsGamePause)
		{
			return ;
		}
		float x = StaticInfo.Player.transform.position.x;
		transform.position = new Vector3(x , transform.position.y , transform.position.z);
		
		for (int i = attackList.Count - 1; i >= 0; i--) {
			if(x >= attackList[i])
			{
				CarControl car = StaticInfo.Player.GetComponent<CarControl>();
				if(car.IsOnGround)
				{
					car.HurtCar();
				}
				attackList.RemoveAt(i);
			}
		}
	}
	
	/// <summary>
	/// Strikes the road distance ahead of the car.
	/// </summary>
	public void UFO_Attack(float distance)
	{
		attackList.Add(StaticInfo.Player.transform.position.x + distance);
	}
}
