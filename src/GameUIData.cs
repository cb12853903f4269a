using UnityEngine;

/// <summary>
/// The race UI and the race's end. It starts the run's figures at zero, counts the race time
/// (StaticInfo.CurrentTime, while not paused) and the car's distance from where RoadBuilder set it
/// (StaticInfo.CurrentDistance), shows the ratings, warnings and fly prompts RoadBuilder asks for,
/// and the car's HP.
/// The race ends at the finish (RoadBuilder.OnArrive gives its x; StaticInfo.isArrive is set and the
/// win tip shows; on the last story level story 12 takes over) or when HP runs out: the revive prompt
/// offers a revive (its buttons call GamingEvent.EZReviveYes/EZReviveNo, which set sureRevive: 1
/// revive bought, 2 declined or unpaid); without one the lost-run frame shows. Two seconds later
/// the results are loaded through the loading screen (LoadingInit.loadType 1), as story 12 does.
/// It hands the race's AudioControl to StaticInfo.ScenesMusic, and grants the rocket that the
/// in-race shop sold once billing reports it paid.
/// </summary>
public class GameUIData : MonoBehaviour {
	
	public GameObject UIParent;
	public RoadBuilder roadBuilder;
	public GamingEvent gEvent;
	public StoryLogic storyLogic;
	//生命显示
	public UIProgressBar playerHp;
	//评价预设,按评价1,2,3...
	public GameObject[] evaluates;
	public GameObject flyButtonScale;
	public GameObject dangerousTip;
	//复活提示预设,按钮ReviveYes,ReviveNo
	public GameObject revive;
	//失败时的框
	public GameObject evaluateFrame;
	//到达终点的提示
	public GameObject winTip;
	
	[HideInInspector]
	public GameObject curEvaluate;
	[HideInInspector]
	public GameObject curEvaluateFrame;
	[HideInInspector]
	public GameObject curWinTip;
	[HideInInspector]
	public GameObject curRevive;
	/// <summary>
	/// The revive purchase's answer: 0 none yet, 1 bought, 2 declined or not paid.
	/// </summary>
	[HideInInspector]
	public int sureRevive;
	/// <summary>
	/// Set when the player answers No to the revive prompt.
	/// </summary>
	[HideInInspector]
	public bool isDotRevive;
	
	private GameObject curDangerousTip;
	private bool hasStartPos;
	private float startPosX;
	private bool hasArrivePos;
	private float arrivePosX;
	private bool isReviveShown;
	private bool isOver;			//比赛结束
	private float loadTime = -1;	//到时加载结算,小于0时不加载
	
	private const int LastLevelIndex = 47;	//最后一关,结束时播放剧情12
	private const float EndTime = 2f;
	
	void Start ()
	{
		StaticInfo.CurrentTime = 0;
		StaticInfo.CurrentDistance = 0;
		StaticInfo.CurrentCoins = 0;
		StaticInfo.CurrentBlack = 0;
		StaticInfo.CurrentBlue = 0;
		StaticInfo.CurrentGreen = 0;
		StaticInfo.CurrentPurple = 0;
		StaticInfo.CurrentRed = 0;
		StaticInfo.isArrive = false;
		// The race's sounds (the AudioControl beside this script), played by key by the race scripts.
		StaticInfo.ScenesMusic = GetComponent<AudioControl>();
		// A race starts running, unless a story is shown first (StoryLogic unpauses after it).
		StaticInfo.IsGamePause = StaticInfo.isGuideStory1 || StaticInfo.isGuideStory2;
		
		roadBuilder.OnArrive += new RoadBuilder.ArriveEventHandler(r_OnArrive);
	}
	
	void r_OnArrive(float posX)
	{
		hasArrivePos = true;
		arrivePosX = posX;
	}
	
	void Update ()
	{
		if(isOver)
		{
			if(loadTime >= 0)
			{
				loadTime -= Time.deltaTime;
				if(loadTime < 0)
				{
					LoadEnd();
				}
			}
			return ;
		}
		
		// The in-race shop's rocket, once billing has reported it paid (GamingEvent.BuyComplete),
		// and its magnet, opened as the magnet offer's Yes opens it.
		if(gEvent.isBuySucceed)
		{
			gEvent.isBuySucceed = false;
			if(gEvent.clickNum == 1)
			{
				StaticInfo.Profile.RocketEjectorCount++ ;
				gEvent.ChangePropText();
				FileOperation.SaveProfile();
			}
			else if(gEvent.clickNum == 3)
			{
				StaticInfo.Profile.isOpenMagnet = true;
				FileOperation.SaveProfile();
			}
		}
		if(!StaticInfo.IsGamePause)
		{
			StaticInfo.CurrentTime += Time.deltaTime;
		}
		// RoadBuilder sets the car on the start road while it lays the first roads.
		if(!hasStartPos && roadBuilder.RoadCount > 0)
		{
			hasStartPos = true;
			startPosX = StaticInfo.Player.transform.position.x;
		}
		if(hasStartPos)
		{
			StaticInfo.CurrentDistance = StaticInfo.Player.transform.position.x - startPosX;
		}
		playerHp.Value = StaticInfo.HP / StaticInfo.MaxHP;
		
		if(hasArrivePos && StaticInfo.Player.transform.position.x >= arrivePosX)
		{
			Arrive();
			return ;
		}
		
		if(StaticInfo.HP <= 0)
		{
			if(sureRevive == 1)
			{
				sureRevive = 0;
				isReviveShown = false;
				StaticInfo.Player.GetComponent<CarControl>().Revive();
				StaticInfo.IsGamePause = false;
			}
			else if(sureRevive == 2 || isDotRevive)
			{
				Lose();
			}
			else if(!isReviveShown)
			{
				CreateRevive();
			}
		}
	}
	
	/// <summary>
	/// Shows a rating (1, 2, 3... by the evaluates prefabs) for a while.
	/// </summary>
	public void CreateEvaluate(int evaluate)
	{
		if(curEvaluate != null)
		{
			Destroy(curEvaluate);
		}
		curEvaluate = CreateUI(evaluates[evaluate - 1]);
		Destroy(curEvaluate , EndTime);
	}
	
	/// <summary>
	/// Shows the fly button prompt at a fly road.
	/// </summary>
	public void CreateflyButtonScale()
	{
		GameObject obj = CreateUI(flyButtonScale);
		Destroy(obj , 3f);
	}
	
	/// <summary>
	/// Warns of a dangerous road ahead; a new warning replaces the one showing.
	/// </summary>
	public void CreateDangerousTip()
	{
		if(curDangerousTip != null)
		{
			Destroy(curDangerousTip);
		}
		curDangerousTip = CreateUI(dangerousTip);
		Destroy(curDangerousTip , EndTime);
	}
	
	/// <summary>
	/// The rocket tutorial of an unbought game: gives the rocket that the prompted button then uses.
	/// </summary>
	public void OpenRocket()
	{
		StaticInfo.Profile.RocketEjectorCount++ ;
	}
	
	/// <summary>
	/// Hides the HP display once the player declines to revive.
	/// </summary>
	public void DotShowPlayerHp()
	{
		playerHp.gameObject.SetActiveRecursively(false);
	}
	
	public void DestroyRevive()
	{
		if(curRevive != null)
		{
			Destroy(curRevive);
			curRevive = null;
		}
	}
	
	void CreateRevive()
	{
		isReviveShown = true;
		StaticInfo.IsGamePause = true;
		curRevive = CreateUI(revive);
		UIButton yes = curRevive.transform.FindChild("ReviveYes").GetComponent<UIButton>();
		yes.scriptWithMethodToInvoke = gEvent;
		yes.methodToInvoke = "EZReviveYes";
		UIButton no = curRevive.transform.FindChild("ReviveNo").GetComponent<UIButton>();
		no.scriptWithMethodToInvoke = gEvent;
		no.methodToInvoke = "EZReviveNo";
	}
	
	void Arrive()
	{
		isOver = true;
		StaticInfo.isArrive = true;
		StaticInfo.IsGamePause = true;
		if(CoverEvent.modelType != 2 && StaticInfo.SelectedLevelIndex == LastLevelIndex)
		{
			// Story 12 shows the ending and loads the results itself.
			storyLogic.CreateStory12();
			return ;
		}
		curWinTip = CreateUI(winTip);
		loadTime = EndTime;
	}
	
	void Lose()
	{
		isOver = true;
		StaticInfo.IsGamePause = true;
		curEvaluateFrame = CreateUI(evaluateFrame);
		loadTime = EndTime;
	}
	
	void LoadEnd()
	{
		Time.timeScale = 1;
		StaticInfo.ScenesMusic = null;
		LoadingInit.loadType = 1;
		StaticInfo.IsGamePause = false;
		Application.LoadLevel("Loading");
	}
	
	GameObject CreateUI(GameObject pre)
	{
		GameObject obj = (GameObject)Instantiate(pre);
		obj.transform.position = UIParent.transform.position + new Vector3(0 , 0 , -2);
		obj.transform.parent = UIParent.transform;
		return obj;
	}
}
