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
	
	/// <summary>
	/// Starts the chosen level as the level screen does: map 0's first two levels are the story
	/// levels 97 (SC1) and 98 (SC2) with car 0; any other level is level + map * 16 on the map's
	/// scene with the profile's car in place of car 0. The race loads through the loading screen.
	/// </summary>
	public static void LoadLevel(int map, int level){
		SelectMapInit.mapTypeId = map;
		levelId = level;
		if(map == 0 && level == 0){
			SelectPlayerInit.curPlayerCar = 0;
			StaticInfo.SelectSC = "SC1";
			StaticInfo.SelectedLevelIndex = 97;
			StaticInfo.isGuideStory1 = true;
		}else if(map == 0 && level == 1){
			SelectPlayerInit.curPlayerCar = 0;
			StaticInfo.SelectSC = "SC2";
			StaticInfo.SelectedLevelIndex = 98;
			StaticInfo.isGuideStory2 = true;
		}else{
			if(SelectPlayerInit.curPlayerCar == 0){
				SelectPlayerInit.curPlayerCar = StaticInfo.Profile.curPlayerId;
			}
			StaticInfo.SelectSC = SelectMapInit.scene[map];
			StaticInfo.SelectedLevelIndex = level + map * 16;
		}
		LoadingInit.loadType = 0;
		Application.LoadLevel("Loading");
	}
	
	//把该地图各关的星星加入总数
	public static void InitLevelStar(int map){
		for(int i=0;i<levelStar.GetLength(1);i++){
			curAllStarCount += levelStar[map,i];
		}
	}
}
