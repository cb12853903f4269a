using UnityEngine;

/// <summary>
/// The map selection kept between screens: the chosen map, the map locks and each map's race
/// scene.
/// </summary>
public class SelectMapInit
{
	//当前地图 0城镇 1海滩 2沙漠
	public static int mapTypeId;
	//地图锁
	public static bool[] isLock = {false, true, true};
	//地图对应的比赛场景
	public static string[] scene = {"SC1", "SC2", "SC3"};
	
	/// <summary>
	/// Recounts the stars map by map and opens each map whose star need is met, with its first
	/// level, as the results screen does.
	/// </summary>
	public static void OpenMapLock(){
		SelectLevelInit.ResetLevelStarVelue();
		for(int i=0;i<isLock.Length;i++){
			SelectLevelInit.InitLevelStar(i);
			if(SelectLevelInit.curAllStarCount >= SelectLevelInit.levelNeedStar[i]){
				isLock[i] = false;
				SelectLevelInit.levelLock[i,0] = false;
			}
		}
	}
}
