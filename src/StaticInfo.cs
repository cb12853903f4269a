using UnityEngine;

/// <summary>
/// The game's state shared by every scene: the loaded profile and edition flags, the selected
/// level, the race objects, the run's results and the guide flags.
/// </summary>
public class StaticInfo
{
	//玩家存档
	public static PlayerProfile Profile;
	//当前挑战的对手（无尽模式）
	public static RankModel CurrentRank;
	
	//版本标志 由配置文件读取
	public static bool isEnglishEdition;
	public static bool isComplexEdition;
	public static bool isEightLevel;
	public static bool isInLogo;
	//渠道版本 从Loading场景启动
	public static bool isChannel = false;
	//距离上次退出游戏的天数
	public static int differDay;
	
	//选择的关卡
	public static int SelectedLevelIndex;
	public static string SelectSC = "SC1";
	public static LevelModel CurrentLevel;
	
	//比赛场景对象
	public static GameObject Player;
	public static GameObject GhostCar;
	public static AudioControl ScenesMusic;
	public static bool IsGamePause;
	
	//生命值 满血值
	public static float HP;
	public static float MaxHP = 100;
	//是否到达终点
	public static bool isArrive;
	
	//本局成绩
	public static float CurrentTime;
	public static float CurrentDistance;
	public static int CurrentCoins;
	public static int CurrentBlack;
	public static int CurrentBlue;
	public static int CurrentGreen;
	public static int CurrentPurple;
	public static int CurrentRed;
	
	//引导标志
	public static bool isGuideReward;
	public static bool isGuideBuyJump;
	public static bool isGuideBuyFly;
	public static bool isGuideBuyRocket;
	public static bool isGuideBuyMoney;
	public static bool isGuideUpgrade;
	public static bool isGuideStory1;
	public static bool isGuideStory2;
	public static bool isGuideStory3;
	public static bool isGuideStory12;
	
	/// <summary>
	/// 0 when the run did not reach the finish, else 3 with full HP, 2 with at least half, 1 below.
	/// </summary>
	public static int GetCurrentStar(){
		if(!isArrive){
			return 0;
		}
		if(HP >= MaxHP){
			return 3;
		}
		if(HP * 2 >= MaxHP){
			return 2;
		}
		return 1;
	}
}
