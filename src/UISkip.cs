using UnityEngine;

/// <summary>
/// Which menu screen the Cover scene opens first (LeavePrefabs), and the screen a shop returns
/// to.
/// </summary>
public class UISkip
{
	//0选择地图 1选择关卡 2商店 3充值 4封面 5改装 6车库 7抽奖 8排行榜 9读取 10选择车辆
	public static int curScene = 4;
	//商店返回的界面 "CarGarage" "SelectLevel" "Cover"
	public static string lastScene = "CarGarage";
}
