using UnityEngine;

/// <summary>
/// The level selection kept between screens: the chosen level, the level arrays shared with the
/// profile, and the star totals that open the maps.
/// </summary>
public class SelectLevelInit
{
	//当前关卡 0-15
	public static int levelId;
	//关卡锁 星级 首次通关奖励 [地图,关卡] 与存档共用同一数组
	public static bool[,] levelLock;
	public static int[,] levelStar;
	public static bool[,] levelFirstReward;
	//三星重复奖励出现的关卡
	public static int randShowReward;
	//打开各地图需要的星星总数 最后一项为最后地图之后
	public static int[] levelNeedStar = {0, 30, 70, 120};
	public static int lastPlayerId;
	//已统计的星星总数
	public static int curAllStarCount;
	
	//清空星星总数
	public static void ResetLevelStarVelue(){
		curAllStarCount = 0;
	}
	
	//把该地图各关的星星加入总数
	public static void InitLevelStar(int map){
		for(int i=0;i<levelStar.GetLength(1);i++){
			curAllStarCount += levelStar[map,i];
		}
	}
}
