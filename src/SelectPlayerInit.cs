using UnityEngine;

/// <summary>
/// The car selection kept between screens.
/// </summary>
public class SelectPlayerInit
{
	//比赛使用的车辆 0新手车辆
	public static int curPlayerCar;
	//改装界面选择的车辆
	public static int curSelectStrengthenCar;
}
