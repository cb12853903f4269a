using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The saved player. A new profile is a new player: the game not bought, the tutorial guides 1
/// and 3 set, only map 0 level 0 open, every first-clear reward pending, and the rivals of the
/// leaderboard at their starting distances.
/// </summary>
[Serializable]
public class PlayerProfile
{
	//是否购买正式版
	public bool isBuyGame = false;
	
	//金币与宝石
	public int Coins = 0;
	public int BlackStone = 0;
	public int BlueStone = 0;
	public int GreenStone = 0;
	public int PurpleStone = 0;
	public int RedStone = 0;
	public int YellowStone = 0;
	
	//道具数量
	public int RocketEjectorCount = 0;
	public int FlyEjectorCount = 0;
	
	//商店道具 二段跳 飞行冷却减少 磁铁
	public bool isOpenDoubleJump = true;
	public bool isFlyTimeSubCD = false;
	public bool isOpenMagnet = false;
	//人物礼包 false为已购买
	public bool HasBossCar = true;
	public bool HasLadyCar = true;
	
	//关卡 锁 星级 首次通关奖励 最远距离 [地图,关卡]
	public bool[,] LevelLock = new bool[3,16];
	public int[,] StarCount = new int[3,16];
	public bool[,] levelFirstReward = new bool[3,16];
	public float[,] BestDistanceRecord = new float[3,16];
	//改装等级 [车辆,属性]
	public int[,] StrengthenLevels = new int[3,4];
	
	//当前车辆
	public int curPlayerId = 0;
	//无尽模式距离
	public int playerDistance = 0;
	//排行榜
	public List<RankModel> RankList = new List<RankModel>();
	public bool isRankFirstReward = true;
	public bool isRankSecondReward = true;
	public bool isRankThirdlyReward = true;
	
	//抽奖次数重置的日期 每日抽奖次数 排行榜每日奖励的日期 退出游戏或领取回归奖励的日期
	public int TomorrowDay = 0;
	public int EveryDayRewardCount = 0;
	public int RankDay = 0;
	public int day = 0;
	
	//引导状态
	public bool isGudie1 = true;
	public bool isGudie2 = false;
	public bool isGudie3 = true;
	public bool isGuideBuyJump = true;
	public bool isGuideBuyFly = true;
	public bool isGuideBuyRocket = true;
	public bool isGuideBuyMoney = true;
	public bool isGuideUpgrade = true;
	//推送与挑战提示
	public bool isShowMarketingAndChallenge = false;
	
	//设置
	public bool isPlayMusic = true;
	public bool isPlaySound = true;
	public bool isOpenEffect = true;
	
	private static string[] rankNames = {"Tom","Jack","Lucy","Kevin","Amy","Leo","Mike","Nina","Sam","Tony",
		"Lily","Max","Eric","Ivy","Ben","Zoe","Ryan","Cindy","Alex","Mia",
		"Jason","Emma","Peter","Grace","Andy","Coco","Frank","Helen","Oscar","Ruby"};
	
	public PlayerProfile(){
		for(int i=0;i<3;i++){
			for(int j=0;j<16;j++){
				LevelLock[i,j] = true;
				levelFirstReward[i,j] = true;
			}
		}
		LevelLock[0,0] = false;
		
		// The rivals run from 12000 down to 400 and grow by 300 down to 39 a day; the player
		// comes last with PhotoId 100, the own head.
		for(int i=0;i<rankNames.Length;i++){
			RankModel rm = new RankModel();
			rm.Name = rankNames[i];
			rm.Journey = 12000 - i * 400;
			rm.GrowUpValue = 300 - i * 9;
			rm.PhotoId = i + 1;
			rm.CarIndex = i % 3;
			rm.IsPlayer = false;
			rm.Num = i + 1;
			RankList.Add(rm);
		}
		RankModel player = new RankModel();
		player.Name = "Player";
		player.Journey = 0;
		player.GrowUpValue = 0;
		player.PhotoId = 100;
		player.CarIndex = 0;
		player.IsPlayer = true;
		player.Num = rankNames.Length + 1;
		RankList.Add(player);
	}
}
