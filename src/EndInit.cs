/*
 * Runs the results screen after a run. Start reads the run's stars, distance, coins and mode from
 * static state and decides win or loss. It then builds the number displays, car and character,
 * applies rewards, level unlocks and analytics counters, and saves the profile. The view stays
 * behind a loading object until ICreateStar spawns the stars and sets isOpenUpdate. From then on
 * Update drives a one-way chain: the last star clip ends, then the panel animation, then the
 * rating, medal, character reaction and sound, then any pending reward tip once the rating clip
 * stops. The reward overlay methods share curEndRewardShadow as a guard, so only one overlay
 * exists until DestroyEndRewardTip clears it.
 */
using UnityEngine;
using System.Collections;

public class EndInit : MonoBehaviour {

	/// <summary>
	/// Disabled at the top of Start and re-enabled by ICreateStar, so nothing of the results view
	/// shows until the stars exist and the loading object is gone.
	/// </summary>
	public GameObject endCamera;	
	// Loading
	private GameObject curLoadingObj;

	//声音
	public AudioClip[] audioClips;
	
	//显示引导
	public GameObject guideTip;
	/// <summary>
	/// Prefab shown by CreateGuideJFDRewardTip on top of the reward shadow.
	/// </summary>
	public GameObject guideRewardTip;
	/// <summary>
	/// Prefab for the buy prompt built by CreateGuideJFDRewardTip2; its Yes/No buttons call back
	/// into endEvent.
	/// </summary>
	public GameObject guideRewardTip2;
	
	//Btn
	public GameObject weiBoBtn;
	public GameObject rankingBtn;
	public GameObject nextBtn;
	public GameObject restartBtn;
	public GameObject homeBtn;
	public GameObject levelBtn;
	public GameObject addBtn;
	/// <summary>
	/// Set in Start from the mode and star count, and then read for the character reaction, sound,
	/// effects, challenge result and whether run rewards are credited.
	/// </summary>
	public bool isWin = false;
	/// <summary>
	/// Receives button callbacks by method name through UIButton.methodToInvoke; this script also
	/// toggles its isBtnEffective to block input while tips are pending.
	/// </summary>
	public EndEvent endEvent;
	
	//星星相关
	public GameObject endNewRecord;
	public GameObject endTilte;
	public GameObject star;
	/// <summary>
	/// Indexed by star position, so it needs one clip per star shown; the code handles up to 3.
	/// </summary>
	public AnimationClip[] starClips;
	/// <summary>
	/// Its length equals starCount; Update watches the last element's clip to know when the star
	/// sequence has finished.
	/// </summary>
	private GameObject[] curStars;
	/// <summary>
	/// Branches handle 0 to 3; it stays 0 with no profile and is forced to 0 in modelType 2.
	/// </summary>
	private int starCount;

	//结束评价相关
	public GameObject endPanel;
	/// <summary>
	/// Start overwrites this in modelType 2 or when a profile exists; otherwise the initial true
	/// stays and the new-record banner appears.
	/// </summary>
	private bool isNewRecord = true;
	/// <summary>
	/// One-shot gate: cleared in the same frame the panel animation starts, so the panel and banner
	/// are created once.
	/// </summary>
	private bool isPlayPanel = true;
	
	public GameObject endTime;
	/// <summary>
	/// Overwritten by CreateDistanceNum, which both branches of Start call.
	/// </summary>
	private int endDistanceNum = 55666;
	private int minuteTime;
	private int secondTime;
	private int millisecondTime;
	/// <summary>
	/// Replaced by StaticInfo.CurrentTime inside CreateTimeNum.
	/// </summary>
	private float timeNum = 268.00f;	
	
	public GameObject endBigMoney;
	public GameObject moneyFont;
	/// <summary>
	/// Replaced in Start by the run's coin count before it is drawn.
	/// </summary>
	private int endBigMoneyNum = 1000;
	/// <summary>
	/// Digit prefabs handed to CreateNum.GetNumCreateObj for every number this screen draws.
	/// </summary>
	public GameObject[] nums;
	
	/// <summary>
	/// Raised together with the panel animation; Update waits for "EndPanel" to stop, runs the
	/// evaluation step once and clears it.
	/// </summary>
	private bool isPlayEvaluate = false;
	/// <summary>
	/// Created only outside modelType 2, so it stays null in that mode; the reward flags that
	/// dereference it are set only by OpenLevel, which does not run in modelType 2.
	/// </summary>
	private GameObject curEvaluateObj;
	/// <summary>
	/// Scale-in clip added to the rating object; its end is also what releases the pending reward
	/// tips.
	/// </summary>
	public AnimationClip evaluateClip;
	/// <summary>
	/// Medal animation used when at least one star was earned.
	/// </summary>
	public AnimationClip evaluateClip2;
	/// <summary>
	/// Medal animation used for the zero-star medal.
	/// </summary>
	public AnimationClip evaluateClip3;
	
	/// <summary>
	/// The four rating prefabs are picked by star count 3, 2, 1 and 0 respectively.
	/// </summary>
	public GameObject endPerfect;
	public GameObject endGood;
	public GameObject endNotBad;	
	public GameObject endVeryBad;	
	
	
	//通关Tip
	public GameObject challengeTipFrame;
	/// <summary>
	/// Lives three seconds, measured in cTTime by DestroyChallengeTipFrame.
	/// </summary>
	private GameObject curChallengeTipFrame;
	public GameObject challengeSucceed;
	public GameObject challengeFail;
	/// <summary>
	/// Set by OpenLevel on a level's first 3-star clear; Update turns it into isPlayRewardTip after
	/// the evaluation.
	/// </summary>
	private bool isFirstWin = false;
	/// <summary>
	/// Set by OpenLevel on a later 3-star clear when SelectLevelInit.randShowReward equals the
	/// level id.
	/// </summary>
	private bool isRepeatReward = false;		
	/// <summary>
	/// Pending flags: Update waits for the rating clip to finish, shows the matching reward once
	/// and clears the flag.
	/// </summary>
	private bool isPlayRewardTip = false;
	private bool isPlayRepeatReward = false;
	/// <summary>
	/// Overlay prefab whose children at indices 0, 1 and 2 are switched on or off per reward kind;
	/// its own UIButton closes it through an endEvent callback.
	/// </summary>
	public GameObject endRewardShadow;
	/// <summary>
	/// Non-null means an overlay is open; every Create…RewardTip method returns early while it is
	/// set, which prevents stacked overlays and double grants.
	/// </summary>
	private GameObject curEndRewardShadow;
	public GameObject endRewardTip;
	private GameObject curEndRewardTip;
	/// <summary>
	/// Second tip used by levels that grant two items side by side.
	/// </summary>
	private GameObject curEndRewardTip2;
	
	//角色动画
	private string[] JackyAni = new string[] {"ACT_NanZi_Standby","ACT_NanZi_Win","ACT_NanZi_Lose"};
	private string[] EmilyAni = new string[] {"ACT_MiShu_Standby","ACT_MiShu_Win","ACT_MiShu_Lose"};
	/// <summary>
	/// Index 0 is standby, 1 win and 2 lose for all three sets; only this set has a fourth clip,
	/// which Update plays after the lose clip ends.
	/// </summary>
	private string[] BossAni = new string[] {"ACT_LaoBan_Standby","ACT_LaoBan_Win","ACT_LaoBan_Lose_01","ACT_LaoBan_Lose_02"};
	/// <summary>
	/// cars and characters are both indexed by SelectPlayerInit.curPlayerCar.
	/// </summary>
	public GameObject[] cars;
	public GameObject[] characters;
	/// <summary>
	/// AddCharEff uses index 0 for the loss foot effect, 1 and 3 for win mouth effects (car 0 and
	/// car 2) and 2 for car 0's loss mouth effect.
	/// </summary>
	public GameObject[] charEffs;
	private GameObject curCharacter;
	private string[] curAni;
	/// <summary>
	/// Once set, Update plays curAni[3] on any frame where curAni[2] is not playing.
	/// </summary>
	private bool isBossPlayAni2 = false;
	
	/// <summary>
	/// Private and never assigned before Start, so Start instantiates a fresh AudioControlUI each
	/// time the scene loads.
	/// </summary>
	private GameObject acObj;
	public AudioControlUI ac;	

	public GameObject gold;
	public GameObject silver;
	public GameObject copper;
	public GameObject lost;
	
	/// <summary>
	/// OpenLevel resets this to true and lowers it only when the next level wraps to a new map
	/// without enough total stars; NextLevelValuo then returns without changing the selection.
	/// </summary>
	public bool isEnoughStarOpenLevel = true;//是否解锁了地图锁
	public GameObject endFailFrame;	
	private bool isOpenUpdate = false;	

	/// <summary>
	/// Accumulates only while a challenge frame exists and is never reset, which works because
	/// CreateChallengeTipFrame builds at most one frame per scene.
	/// </summary>
	private float cTTime;

	/// <summary>
	/// Raised by NextLevelValuo when the next level is blocked by the eight-level cap or by the end
	/// of the last map.
	/// </summary>
	public bool isTempLockNextTip = false;
	
	/// <summary>
	/// Set only by guide tip 9 and exposed through IsShowFinger.
	/// </summary>
	private bool isShowFinger = false;	

	/// <summary>
	/// Set by CreateGuideLevel when it shows a level tip; it keeps endEvent buttons disabled after
	/// the evaluation step.
	/// </summary>
	private bool isSureGuideLevel = false;

	/// <summary>
	/// Spinner prefab; CreateEndLoading and DestroyEndLoading keep at most one instance, which
	/// Update rotates.
	/// </summary>
	public GameObject endLoading;
	private GameObject curEndLoading;	

	/// <summary>
	/// Everything here runs in one frame; only the star, guide and reward-guide coroutines defer
	/// work. OpenLevel must run before SaveData so unlocks and first-clear flags reach the saved
	/// profile.
	/// </summary>
	void Start () {			
		endCamera.SetActiveRecursively(false);
		LoadingInit.loadType = 100;
		
		// Parked at x = 1000, away from the origin, until ICreateStar destroys it.
		curLoadingObj = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		curLoadingObj.transform.position = new Vector3(1000,0,0);
		curLoadingObj.name = "LoadingPrefabs";
		
		GameObject loadingLine = curLoadingObj.transform.FindChild("Loading_Line").gameObject;
		// The loading bar is widened only on screens wider than 1280:768. Example: 1920x1080 gives
		// 1.78 > 1.67, then 1920/800 = 2.4 is clamped to 1.08; 1024x768 gives 1.33 and is left
		// unscaled.
		float ratio = (Screen.width  * 1.0f) / (Screen.height * 1.0f);
		if(ratio>(1280.0f / 768.0f))
		{
			ratio = Screen.width / 800.0f;
			if(ratio > 1.08f)
			{
				ratio = 1.08f;
			}
			loadingLine.transform.localScale = new Vector3(ratio,1f,1f);
		}
		
		if(acObj == null)
		{
			acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0,0,-10);
		}
		ac = acObj.GetComponent<AudioControlUI>();
		// The "Eff1" source that Update uses for the win and lose sounds is fetched from this
		// object.
		ac.Init("BMG1");
		
		if(StaticInfo.Profile != null)
		{
			// Without a profile starCount stays 0, which sends a story run down the failure
			// branch.
			starCount = StaticInfo.GetCurrentStar();
		}
		// modelType 2, marked as the endless mode, always uses zero stars; the result is a win
		// only if the truncated distance beats the rival's Journey. Example: 1500.7 truncates to
		// 1500, which is not greater than 1500, so it is a loss. No rival counts as a win.
		if(CoverEvent.modelType == 2) //无限模式
		{
			starCount = 0;
			if(StaticInfo.CurrentRank != null)
			{
				if((int)StaticInfo.CurrentDistance > StaticInfo.CurrentRank.Journey )
				{
					isWin = true;
				}
				else
				{
					isWin = false;
				}
			}
			else
			{
				isWin = true;
			}
		}
		else if(starCount == 0)
		{					
			nextBtn.SetActiveRecursively(false);
			restartBtn.SetActiveRecursively(false);
			homeBtn.SetActiveRecursively(false);
			levelBtn.SetActiveRecursively(false);
			GameObject frame = (GameObject)Instantiate(endFailFrame);
			frame.transform.position = new Vector3(0,0,-5);
			UIButton okButton = frame.transform.FindChild("End_BtnCarGarage").GetComponent<UIButton>();
			okButton.scriptWithMethodToInvoke = endEvent;
			okButton = frame.transform.FindChild("End_BtnRestart").GetComponent<UIButton>();
			okButton.scriptWithMethodToInvoke = endEvent;
			okButton = frame.transform.FindChild("End_BtnSelectLevel").GetComponent<UIButton>();
			okButton.scriptWithMethodToInvoke = endEvent;

			EndFailLogic efl = frame.transform.FindChild("EndFailLogic").GetComponent<EndFailLogic>();
			// Gives the failure frame's logic a back-reference to this screen.
			efl.init = this;
			
			isWin = false;

			// On Android a persistent counter is read from PlayerPrefs, incremented, reported and
			// written back, so counts survive restarts.
			if(Application.platform == RuntimePlatform.Android)
			{				
				StaticTalkingData.GameLostCount = PlayerPrefs.GetInt("GameLostCount",0);
				StaticTalkingData.GameLostCount ++;
				TestTalkingData.OnEvent("count",StaticTalkingData.GameLostCount,"通关失败次数");
				PlayerPrefs.SetInt("GameLostCount",StaticTalkingData.GameLostCount); 
				
				// The level label is a map prefix plus levelId; a map id outside 0–2 leaves
				// whatever label StaticInfo already held.
				if(SelectMapInit.mapTypeId == 0)
				{
	               StaticTalkingData.levelName = "城镇"+SelectLevelInit.levelId.ToString();
				}
				else if(SelectMapInit.mapTypeId == 1)
				{
					StaticTalkingData.levelName = "海滩"+SelectLevelInit.levelId.ToString();
				}
				else if(SelectMapInit.mapTypeId == 2)
				{
					StaticTalkingData.levelName = "沙漠"+SelectLevelInit.levelId.ToString();
				}
				
				TestTalkingData.MissionFailed(StaticTalkingData.levelName, "死亡");
			}
		}
		else
		{
			// Any story run with at least one star is a win, and the Next button gets its pulse
			// animation.
			nextBtn.animation.Play("EndScaleBtn");
			isWin = true;			

			if(Application.platform == RuntimePlatform.Android)
			{
				if(starCount == 1)
				{
					StaticTalkingData.GameOneStarCount = PlayerPrefs.GetInt("GameOneStarCount",0);
					StaticTalkingData.GameOneStarCount ++;
					TestTalkingData.OnEvent("count",StaticTalkingData.GameOneStarCount,"获得一星次数");
					PlayerPrefs.SetInt("GameOneStarCount",StaticTalkingData.GameOneStarCount); 
				}
				else if(starCount == 2)
				{
					StaticTalkingData.GameTwoStarCount = PlayerPrefs.GetInt("GameTwoStarCount",0);
					StaticTalkingData.GameTwoStarCount ++;
					TestTalkingData.OnEvent("count",StaticTalkingData.GameTwoStarCount,"获得二星次数");
					PlayerPrefs.SetInt("GameTwoStarCount",StaticTalkingData.GameTwoStarCount);
				}
				else if(starCount == 3)
				{
					StaticTalkingData.GameThreeStarCount = PlayerPrefs.GetInt("GameThreeStarCount",0);
					StaticTalkingData.GameThreeStarCount ++;
					TestTalkingData.OnEvent("count",StaticTalkingData.GameThreeStarCount,"获得三星次数");
					PlayerPrefs.SetInt("GameThreeStarCount",StaticTalkingData.GameThreeStarCount);
				}
				
				if(SelectMapInit.mapTypeId == 0)
				{
	               StaticTalkingData.levelName = "城镇"+SelectLevelInit.levelId.ToString();
				}
				else if(SelectMapInit.mapTypeId == 1)
				{
					StaticTalkingData.levelName = "海滩"+SelectLevelInit.levelId.ToString();
				}
				else if(SelectMapInit.mapTypeId == 2)
				{
					StaticTalkingData.levelName = "沙漠"+SelectLevelInit.levelId.ToString();
				}
				
				TestTalkingData.MissionCompleted(StaticTalkingData.levelName);
			}
		}
		// Starts the 1.1 s star sequence; the rest of Start continues in this frame, before the
		// stars exist.
		StartCoroutine(ICreateStar());
		
		if(CoverEvent.modelType == 2)
		{
			rankingBtn.SetActiveRecursively(true);
			nextBtn.SetActiveRecursively(false);
			CreateDistanceNum();
			
			// Compares the float distance but stores it truncated. Example: 1500.7 against a
			// stored 1500 is a new record, and it is saved as 1500.
			if(StaticInfo.CurrentDistance > StaticInfo.Profile.playerDistance)
			{
				isNewRecord = true;
				weiBoBtn.SetActiveRecursively(true);
				StaticInfo.Profile.playerDistance = (int)StaticInfo.CurrentDistance;
				if(Application.platform == RuntimePlatform.Android)
				{
					StaticTalkingData.EndlessNewRecordCount = PlayerPrefs.GetInt("EndlessNewRecordCount",0);
					StaticTalkingData.EndlessNewRecordCount ++;
					TestTalkingData.OnEvent("count",StaticTalkingData.EndlessNewRecordCount,"无尽模式刷新记录次数");
					PlayerPrefs.SetInt("EndlessNewRecordCount",StaticTalkingData.EndlessNewRecordCount);
				}				
			}
			else
			{
				isNewRecord = false;
				weiBoBtn.SetActiveRecursively(false);					
			}
		}
		else
		{
			rankingBtn.SetActiveRecursively(false);
			weiBoBtn.SetActiveRecursively(false);
			CreateDistanceNum();
			if(StaticInfo.Profile != null)
			{
				// Best distance is kept per map and level in a 2D array indexed [mapTypeId,
				// levelId].
				if(StaticInfo.CurrentDistance > StaticInfo.Profile.BestDistanceRecord[SelectMapInit.mapTypeId, SelectLevelInit.levelId] )
				{
					isNewRecord = true;
					StaticInfo.Profile.BestDistanceRecord[SelectMapInit.mapTypeId, SelectLevelInit.levelId] = StaticInfo.CurrentDistance;				
				}
				else
				{
					isNewRecord = false;
				}
			}
			
			if(starCount == 3)
			{
				curEvaluateObj = CreateEvaluate(endPerfect);
			}
			else if(starCount == 2)
			{
				curEvaluateObj = CreateEvaluate(endGood);
			}
			else if(starCount == 1)
			{
				curEvaluateObj = CreateEvaluate(endNotBad);
			}
			else if(starCount == 0)
			{
				curEvaluateObj = CreateEvaluate(endVeryBad);
			}
		}
		endBigMoneyNum = StaticInfo.CurrentCoins;
		CreateNum createNum = new CreateNum(string.Empty);
		// The coin number is drawn 5.5 units right of and 0.5 below its label, one unit nearer the
		// camera.
		createNum.GetNumCreateObj(endBigMoneyNum,endBigMoney.transform.position + new Vector3(5.5f,-0.5f,-1f),new Vector3(1,1,1),1.6f,endBigMoney,nums);
		
		// The same curPlayerCar index selects the car, the character and below the animation set.
		GameObject car = (GameObject)Instantiate(cars[SelectPlayerInit.curPlayerCar]);
		car.transform.position = new Vector3(10,car.transform.position.y,40);
		car.transform.localEulerAngles = new Vector3(-90,220,0);
		
		curCharacter = (GameObject)Instantiate(characters[SelectPlayerInit.curPlayerCar]);
		curCharacter.transform.position = new Vector3(19,-8,20);
		// Car index 0 maps to EmilyAni, 1 to JackyAni and 2 to BossAni.
		if(SelectPlayerInit.curPlayerCar == 0)
		{
			curCharacter = AddCharacterAni(curCharacter,EmilyAni);
			curAni = EmilyAni;
		}
		else if(SelectPlayerInit.curPlayerCar == 1)
		{
			curCharacter = AddCharacterAni(curCharacter,JackyAni);
			curAni = JackyAni;
		}
		else if(SelectPlayerInit.curPlayerCar == 2)
		{
			curCharacter = AddCharacterAni(curCharacter,BossAni);
			curAni = BossAni;
		}
		// The standby clip runs until Update swaps in the win or lose clip after the panel
		// animation.
		curCharacter.animation.Play(curAni[0]);
		
		if(CoverEvent.modelType == 2)
		{
		}
		else if(StaticInfo.Profile != null)
		{
			// While any isGudie flag is set, unlocking and first-clear rewards are skipped; guide 1
			// shows its reward tip instead. Otherwise they run only on a story win. Level tips
			// appear 2 s later, and only for runs under 3 stars.
			if(StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3)
			{
				if(StaticInfo.Profile.isGudie1)
				{
					StartCoroutine(Guide1Coroutine());
				}
			}
			else
			{
				if(isWin)
				{
					if(starCount < 3)
					{
						StartCoroutine(ICreateGuideLevel());
					}
					// Runs synchronously so isFirstWin and isRepeatReward are ready before
					// Update's evaluation step reads them.
					OpenLevel();
				}
			}
		}
		
		//引导过程中不能跳过
		if(StaticInfo.Profile != null)
		{
			// Profiles without isBuyGame get greyed-out buttons and stopped pulse animations; map
			// 0 level 1 also schedules the free-reward guide.
			if(!StaticInfo.Profile.isBuyGame)
			{				
				if(SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 1)
				{
					StartCoroutine(IGuideInReward());
				}				
				addBtn.animation.Stop("End+");
				nextBtn.animation.Stop("EndScaleBtn");
				// Multiplying the material colour by 0.5 grey dims the button while keeping full
				// opacity.
				homeBtn.renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
				levelBtn.renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
				restartBtn.renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
				nextBtn.renderer.material.color = new Color(0.5f,0.5f,0.5f,1);
			}			
		}
	
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isBuyGame)
			{				
				// Run pickups are credited only for isBuyGame profiles, always in modelType 2 and
				// on a win otherwise. YellowStone has no run counter, so it is not credited here.
				if(CoverEvent.modelType == 2)
				{
					StaticInfo.Profile.Coins += StaticInfo.CurrentCoins;
					StaticInfo.Profile.BlackStone += StaticInfo.CurrentBlack;
					StaticInfo.Profile.BlueStone += StaticInfo.CurrentBlue;
					StaticInfo.Profile.GreenStone += StaticInfo.CurrentGreen;
					StaticInfo.Profile.PurpleStone += StaticInfo.CurrentPurple;
					StaticInfo.Profile.RedStone += StaticInfo.CurrentRed;
				}
				else if(isWin)
				{
					StaticInfo.Profile.Coins += StaticInfo.CurrentCoins;
					StaticInfo.Profile.BlackStone += StaticInfo.CurrentBlack;
					StaticInfo.Profile.BlueStone += StaticInfo.CurrentBlue;
					StaticInfo.Profile.GreenStone += StaticInfo.CurrentGreen;
					StaticInfo.Profile.PurpleStone += StaticInfo.CurrentPurple;
					StaticInfo.Profile.RedStone += StaticInfo.CurrentRed;
				}				
			}
		}
		
		// Refreshed after the credits above so the label shows the new profile total before the
		// save.
		UpdateMoneyFont();
		SaveData();
		
		// Frees assets no longer referenced after the previous scene and the loading prefab load.
		Resources.UnloadUnusedAssets();
	}
	
	/// <summary>
	/// Draws the run time as minutes, seconds and hundredths, each as a two-slot field, by spawning
	/// digit objects at fixed offsets. A value under 10 gets a separate leading "0" object; a value
	/// of 10 or more is drawn as one number at the first slot. Example: 125.5 s gives 2, 5 and 50,
	/// drawn as 0|2, 0|5 and 50.
	/// </summary>
	void CreateTimeNum()
	{
		// Hides the distance label because this layout shows time instead.
		endTime.transform.FindChild("End_Distance").gameObject.SetActiveRecursively(false);
		timeNum = StaticInfo.CurrentTime;
		minuteTime = (int)(timeNum / 60);
		
		if(minuteTime == 0)
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(0,endTime.transform.position + new Vector3(4,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);

			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(0,endTime.transform.position + new Vector3(5.6f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		else if(minuteTime < 10)
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(0,endTime.transform.position + new Vector3(4,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(minuteTime,endTime.transform.position + new Vector3(5.6f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);			
		}
		else
		{
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(minuteTime,endTime.transform.position + new Vector3(4,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		
		secondTime = (int)(timeNum % 60);
		
		if(secondTime == 0)
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(0,endTime.transform.position + new Vector3(8.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(0,endTime.transform.position + new Vector3(9.8f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		else if(secondTime < 10)
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(0,endTime.transform.position + new Vector3(8.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(secondTime,endTime.transform.position + new Vector3(9.8f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);			
		}
		else
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(secondTime,endTime.transform.position + new Vector3(8.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		
		int allSecond = (int)timeNum;
		float fMillisecond = timeNum - allSecond;
		// The fraction is truncated, not rounded, to hundredths.
		millisecondTime = (int)(fMillisecond * 100);
		
		if(millisecondTime == 0)
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(0,endTime.transform.position + new Vector3(12.4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(0,endTime.transform.position + new Vector3(14.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
		else if(millisecondTime < 10)
		{
			CreateNum createNum = new CreateNum();
			createNum.GetNumCreateObj(0,endTime.transform.position + new Vector3(12.4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
			
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(millisecondTime,endTime.transform.position + new Vector3(14.2f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);			
		}
		else
		{
			CreateNum createNum2 = new CreateNum();
			createNum2.GetNumCreateObj(millisecondTime,endTime.transform.position + new Vector3(12.4f,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
		}
	}
	
	/// <summary>
	/// Draws the truncated run distance as one number and hides the time label, the counterpart of
	/// CreateTimeNum.
	/// </summary>
	void CreateDistanceNum()
	{
		endDistanceNum = (int)StaticInfo.CurrentDistance;
		endTime.transform.FindChild("End_Time").gameObject.SetActiveRecursively(false);
		CreateNum createNum = new CreateNum(string.Empty);
		createNum.GetNumCreateObj(endDistanceNum,endTime.transform.position + new Vector3(5,-0.5f,-1),new Vector3(1,1,1),1.6f,endTime,nums);
	}
	
	/// <summary>
	/// The copy starts at zero scale, so it stays invisible until Update plays "evaluateClip" to
	/// scale it in.
	/// </summary>
	GameObject CreateEvaluate(GameObject obj)
	{
		GameObject evaluateObj = (GameObject)Instantiate(obj);
		evaluateObj.AddComponent<Animation>();
		evaluateObj.animation.AddClip(evaluateClip,"evaluateClip");
		evaluateObj.transform.localScale = new Vector3(0,0,0);
		return evaluateObj;
	}
	
	/// <summary>
	/// Copies each named clip from this script's own Animation component onto the character, so
	/// that component must hold every clip named in the array. The same object is returned.
	/// </summary>
	GameObject AddCharacterAni(GameObject character,string[] aniName)
	{
		if(character.animation == null)
		{
			character.AddComponent<Animation>();
		}
		for(int i=0;i<aniName.Length;i++)
		{
			character.animation.AddClip(animation.GetClip(aniName[i]),aniName[i]);
		}
		return character;
	}
	
	/// <summary>
	/// Shows the profile's total coins, not the run's coins; it does nothing without a profile.
	/// </summary>
	public void UpdateMoneyFont()
	{		
		if(StaticInfo.Profile != null)
		{
			SpriteText spriteText = moneyFont.GetComponent<SpriteText>();
			spriteText.Text = StaticInfo.Profile.Coins.ToString();
		}
	}
	
	/// <summary>
	/// After 1.1 s it spawns starCount stars under the title, then removes the loading object,
	/// shows the camera and unlocks Update.
	/// </summary>
	IEnumerator ICreateStar()
	{
		yield return new WaitForSeconds(1.1f);
		curStars = new GameObject[starCount];
		for(int i=0;i<starCount;i++)
		{
			curStars[i] = (GameObject)Instantiate(star);
			// Stars sit at x offsets -4, 0 and +4, and each later star is one unit nearer the
			// camera (z -3, -4, -5) so it overlaps the previous one.
			curStars[i].transform.position =  endTilte.transform.position + new Vector3(i*4-4,1,-3-i);
			curStars[i].transform.parent = endTilte.transform;
			curStars[i].AddComponent<Animation>();
			// Star i plays its own clip named EndStar1 to EndStar3; Update relies on these names
			// to detect the end of the sequence.
			curStars[i].animation.AddClip(starClips[i],"EndStar"+(i+1).ToString());
			curStars[i].animation.Play("EndStar"+(i+1).ToString());
		}	
		Destroy(curLoadingObj);
		curLoadingObj = null;
		endCamera.SetActiveRecursively(true);	
		isOpenUpdate = true;
	}	
	
	void Update () {
		// Nothing runs until ICreateStar has finished, so curStars is always allocated before the
		// star check below.
		if (!isOpenUpdate)
		{
			return;
		}	
		
		if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame && SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 1 && SelectLevelInit.levelId == 0)
		{
			endEvent.isBtnEffective = false;
		}
		//end Loading
		if(curEndLoading != null)
		{
			// One degree per frame, so the spin speed follows the frame rate.
			curEndLoading.transform.Rotate(0,0,1);
		}	
		// Runs exactly once, on the first frame after the panel animation stops following
		// isPlayEvaluate.
		if(isPlayEvaluate && !endPanel.animation.IsPlaying("EndPanel"))
		{
			if(CoverEvent.modelType == 2)
			{
				if(StaticInfo.CurrentRank != null)
				{
					// CreateChallengeTipFrame clears StaticInfo.CurrentRank, so the rival frame is
					// built once.
					CreateChallengeTipFrame();
				}				
			}
			else
			{
				if(curEvaluateObj != null)
				{
					curEvaluateObj.animation.Play("evaluateClip");
				}
			
				//引导状态下评价与下一关自动切换
				if(StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame && SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 0)
				{
					// Four seconds later the guide run moves to the next level automatically.
					StartCoroutine(IGuideAutoChangeNext());
				}							
			
				GameObject medal = null;
				if(starCount == 3)
				{
					medal = (GameObject)Instantiate(gold);
				}
				else if(starCount == 2)
				{
					medal = (GameObject)Instantiate(silver);
				}
				else if(starCount == 1)
				{
					medal = (GameObject)Instantiate(copper);
				}
				else
				{
					medal = (GameObject)Instantiate(lost);
				}
				
				// A medal earned with stars sits at y 6.6 with evaluateClip2; the zero-star medal
				// is reset to unit scale, placed at y 6.3 and uses evaluateClip3.
				if(starCount > 0)
				{
					if(medal != null)
					{
						medal.transform.position = new Vector3 (0,6.6f,-1);
						Animation ani = medal.AddComponent<Animation>();
						ani.AddClip(evaluateClip2,"EvaluateClip");
						ani.Play("EvaluateClip");
					}
				}
				else
				{
					if(medal != null)
					{
						medal.transform.localScale = new Vector3(1,1,1);
						medal.transform.position = new Vector3 (0,6.3f,-1);
						Animation ani = medal.AddComponent<Animation>();
						ani.AddClip(evaluateClip3,"EvaluateClip");
						ani.Play("EvaluateClip");
					}
				}
			}
			
			
			AddCharEff(SelectPlayerInit.curPlayerCar,curCharacter);
			if(isWin)
			{
				// PingPong keeps the win clip looping back and forth instead of stopping on its
				// last frame.
				curCharacter.animation[curAni[1]].wrapMode = WrapMode.PingPong;
				curCharacter.animation.Play(curAni[1]);
				// The reward is only flagged here; it appears after the rating clip ends, see
				// below.
				if(isFirstWin)
				{
					isPlayRewardTip = true;
				}
				
				if(isRepeatReward)
				{
					isPlayRepeatReward = true;
				}
				// audioClips[0] is the win sound and audioClips[1] the lose sound, both played on
				// the "Eff1" source.
				ac.GetSource("Eff1").PlayOneShot(audioClips[0]);
			}
			else
			{
				if(SelectPlayerInit.curPlayerCar == 0)
				{
					curCharacter.animation.Play(curAni[2]);
				}
				else if(SelectPlayerInit.curPlayerCar == 1)
				{
					curCharacter.animation.Play(curAni[2]);
				}
				else if(SelectPlayerInit.curPlayerCar == 2)
				{
					curCharacter.animation.Play(curAni[2]);
					isBossPlayAni2 = true;
				}
				
				ac.GetSource("Eff1").PlayOneShot(audioClips[1]);
			}
			
			// Buttons stay disabled while a reward or level guide is pending; the reward paths
			// below re-enable them once their tip is shown.
			if(isFirstWin || isRepeatReward || isSureGuideLevel)
			{
				endEvent.isBtnEffective = false;
			}
			else
			{
				endEvent.isBtnEffective = true;
			}
			
			isPlayEvaluate = false;
		}
		
		// Called every frame so the three-second timer advances while the frame exists.
		DestroyChallengeTipFrame();
		
		if(isBossPlayAni2 && !curCharacter.animation.IsPlaying(curAni[2]))
		{
			curCharacter.animation.Play(curAni[3]);					
		}		
		
		// Waits for the rating scale-in to finish before the first-clear reward overlay opens.
		if(isPlayRewardTip && !curEvaluateObj.animation.IsPlaying("evaluateClip"))
		{
			CreateRewardTip(endEvent);
			isPlayRewardTip = false;
			endEvent.isBtnEffective = true;
		}
		
		if(isPlayRepeatReward && !curEvaluateObj.animation.IsPlaying("evaluateClip"))
		{
			CreateRepeatReward(endEvent);
			isPlayRepeatReward = false;
			endEvent.isBtnEffective = true;
		}
		
		// With zero stars the panel starts on the first unlocked frame; otherwise it waits for the
		// last star's clip. Example: starCount 2 watches curStars[1] playing "EndStar2".
		if(isPlayPanel)
		{
			if(starCount == 0)
			{
				endPanel.animation.Play("EndPanel");
				isPlayEvaluate = true;
				if(isNewRecord)
				{
					Instantiate(endNewRecord);
				}
				isPlayPanel =false;
			}
			else if(!curStars[starCount -1].animation.IsPlaying("EndStar"+starCount))
			{
				endPanel.animation.Play("EndPanel");
				isPlayEvaluate = true;
				if(isNewRecord)
				{
					Instantiate(endNewRecord);
				}
				isPlayPanel =false;
			}
		}		
	}
	
	/// <summary>
	/// After 4 s it resets LoadingInit.loadType to 0 and asks endEvent to load the next level.
	/// </summary>
	IEnumerator IGuideAutoChangeNext()
	{
		yield return new WaitForSeconds(4f);
		LoadingInit.loadType = 0;
		endEvent.NextLevel();
	}
	
	/// <summary>
	/// After 4 s it calls the same endEvent handler the hidden guide tip 10 button would have
	/// called.
	/// </summary>
	IEnumerator IGuideAutoChangeReward()
	{
		yield return new WaitForSeconds(4f);
		endEvent.EZGuideTip10();
	}	
	
	/// <summary>
	/// id is the selected car index. Car 0 gets a mouth effect on a win and mouth plus foot effects
	/// on a loss; cars 1 and 2 get the foot effect on a loss, and car 2 also gets a mouth effect on
	/// a win. Any other id does nothing.
	/// </summary>
	void AddCharEff(int id, GameObject character)
	{
		switch(id)
		{
		case 0:
			if(isWin)
			{
				GameObject mouthEff = (GameObject)Instantiate(charEffs[1]);
				mouthEff.transform.position = GetEffectMouth(character).transform.position;
				mouthEff.transform.parent = GetEffectMouth(character).transform;
			}
			else
			{
				GameObject mouthEff = (GameObject)Instantiate(charEffs[2]);
				mouthEff.transform.position = GetEffectMouth(character).transform.position;
				mouthEff.transform.parent = GetEffectMouth(character).transform;
				
				GameObject footEff = (GameObject)Instantiate(charEffs[0]);
				// The foot effect is placed 30 units above the EFF_Foot bone and parented to it so
				// it follows the animation.
				footEff.transform.position = GetEffectFoot(character).transform.position + new Vector3(0,30,0);
				footEff.transform.parent = GetEffectFoot(character).transform;
			}
			break;
		case 1:
			if(isWin)
			{
			}
			else
			{
				GameObject footEff = (GameObject)Instantiate(charEffs[0]);
				footEff.transform.position = GetEffectFoot(character).transform.position + new Vector3(0,30,0);
				footEff.transform.parent = GetEffectFoot(character).transform;
			}
			break;
		case 2:
			if(isWin)
			{
				GameObject mouthEff = (GameObject)Instantiate(charEffs[3]);
				mouthEff.transform.position = GetEffectMouth(character).transform.position;
				mouthEff.transform.parent = GetEffectMouth(character).transform;
			}
			else
			{
				GameObject footEff = (GameObject)Instantiate(charEffs[0]);
				footEff.transform.position = GetEffectFoot(character).transform.position + new Vector3(0,30,0);
				footEff.transform.parent = GetEffectFoot(character).transform;
			}
			break;
		case 3:
			break;
		}
	}
	
	GameObject GetEffectFoot(GameObject obj)
	{
		return obj.transform.FindChild("EFF_Foot").gameObject;
	}
	
	/// <summary>
	/// Walks the Bip001 skeleton down to the head bone's EFF_Mouth child; the rig must keep exactly
	/// these child names.
	/// </summary>
	GameObject GetEffectMouth(GameObject obj)
	{
		return obj.transform.FindChild("Bip001").FindChild("Bip001 Pelvis").FindChild("Bip001 Spine").FindChild("Bip001 Spine1").FindChild("Bip001 Neck").FindChild("Bip001 Head").FindChild("EFF_Mouth").gameObject;
	}
	
	/// <summary>
	/// Builds the rival result frame: it shows the rival's head portrait, then the success or
	/// failure badge according to isWin. The rival is then cleared so later calls do nothing.
	/// </summary>
	private void CreateChallengeTipFrame()
	{
		if(curChallengeTipFrame == null && StaticInfo.CurrentRank != null)
		{
			curChallengeTipFrame = (GameObject)Instantiate(challengeTipFrame);
			curChallengeTipFrame.transform.position = new Vector3(0,0,-2);
			GameObject frame = curChallengeTipFrame.transform.GetChild(0).gameObject;
			int id = StaticInfo.CurrentRank.PhotoId;
			// Photo ids above 40 share a single portrait. Example: 57 loads Head100, while 12
			// loads Head12.
			if(id>40)
			{
				id = 100;
			}
			GameObject headObj = (GameObject)Instantiate(Resources.Load("UI/Ranking/Heads/Head"+id.ToString()) );
			headObj.transform.position = frame.transform.position + new Vector3(7,0.3f,-2);
			headObj.transform.parent = frame.transform;		
			if(isWin)
			{
				GameObject temp = (GameObject)Instantiate(challengeSucceed);
				temp.transform.parent = frame.transform;
			}
			else
			{
				GameObject temp = (GameObject)Instantiate(challengeFail);
				temp.transform.parent = frame.transform;
			}
			StaticInfo.CurrentRank = null;
		}
	}
	
	/// <summary>
	/// Destroys the rival frame once three seconds of frame time have accumulated.
	/// </summary>
	private void DestroyChallengeTipFrame()
	{
		if(curChallengeTipFrame != null)
		{
			cTTime += Time.deltaTime;
			if(cTTime>=3)
			{
				Destroy(curChallengeTipFrame);
				curChallengeTipFrame = null;
			}
		}
	}
	
	/// <summary>
	/// Records the result of a story win. It handles the first-clear and repeat rewards, keeps the
	/// best star count, unlocks maps whose star requirement is met and unlocks the next level.
	/// Finally it copies the level arrays into the profile, which SaveData in Start then writes.
	/// </summary>
	private void OpenLevel()
	{
		int levelId = SelectLevelInit.levelId;
		int mapId = SelectMapInit.mapTypeId;
		if(mapId == 0 && levelId >= 3)
		{
			StaticInfo.Profile.isShowMarketingAndChallenge = true;
		}
		
		// The first-clear reward needs 3 stars and is consumed once; after that, 3-star clears
		// take the repeat-reward path only when randShowReward picks this level.
		if(SelectLevelInit.levelFirstReward[mapId,levelId])
		{
			if(starCount >= 3)
			{
				isFirstWin = true;
				SelectLevelInit.levelFirstReward[mapId,levelId] = false;
			}
		}
		else
		{
			if( starCount >= 3 && SelectLevelInit.randShowReward == levelId)
			{
				isRepeatReward = true;
			}
		}
		
		// Stars only ever go up: a 2-star replay of a 3-star level keeps 3.
		if(SelectLevelInit.levelStar[mapId,levelId] < starCount)
		{
			SelectLevelInit.levelStar[mapId,levelId] = starCount;
		}
		
		SelectLevelInit.ResetLevelStarVelue();
		int allCount = 3; //地图个数
		// For each of the three maps, InitLevelStar(i) is called first and curAllStarCount is then
		// compared with levelNeedStar[i]; meeting it unlocks the map and its first level.
		for(int i=0;i<allCount;i++)
		{
			SelectLevelInit.InitLevelStar(i);
			if(SelectLevelInit.curAllStarCount >= SelectLevelInit.levelNeedStar[i] && i < 3)
			{
				SelectMapInit.isLock[i] = false;
				SelectLevelInit.levelLock[i,0] = false;
			}
		}
		
		isEnoughStarOpenLevel = true;
		int nextLevel = levelId + 1;
		// With the eight-level cap, finishing level index 7 returns here, so the unlock and the
		// profile copy below are skipped.
		if(StaticInfo.isEightLevel && nextLevel >= 8)
		{
			return;
		}
		
		// Past the last of 16 levels the index wraps to 0, and the next map's star requirement
		// sets isEnoughStarOpenLevel. Example: levelId 15 gives nextLevel 16, which becomes 0.
		if(nextLevel>=16)
		{
			nextLevel = 0;
			if(SelectLevelInit.curAllStarCount >= SelectLevelInit.levelNeedStar[SelectMapInit.mapTypeId + 1])
			{
				isEnoughStarOpenLevel = true;
			}
			else
			{
				isEnoughStarOpenLevel = false;
			}
		}

		// Level index 2 is unlocked only for isBuyGame profiles; every other next level is
		// unlocked unconditionally.
		if(nextLevel == 2)
		{
			if(StaticInfo.Profile.isBuyGame)
			{
				SelectLevelInit.levelLock[mapId,nextLevel] = false;
			}
		}
		else
		{
			SelectLevelInit.levelLock[mapId,nextLevel] = false;
		}

		if(StaticInfo.Profile != null)
		{
			// Assigns the array references themselves, so the profile and SelectLevelInit share
			// the same arrays afterwards.
			StaticInfo.Profile.LevelLock = SelectLevelInit.levelLock;
			StaticInfo.Profile.StarCount = SelectLevelInit.levelStar;
			StaticInfo.Profile.levelFirstReward = SelectLevelInit.levelFirstReward;
		}
	}
	
	private void SaveData()
	{
		FileOperation.SaveProfile();
	}
	
	/// <summary>
	/// Moves the static level selection to the level after the current one, or sets
	/// isTempLockNextTip and returns when it is blocked.
	/// </summary>
	public void NextLevelValuo()
	{
		int allCount = 3;//地图个数
		int levelId = SelectLevelInit.levelId + 1;
		int mapId = SelectMapInit.mapTypeId;
	
		
		if(mapId == 0)
		{
			// Coming from map 0 level 0, the next run is a fixed guide setup: car 0, level 1,
			// scene "SC2", index 98 and the second story guide flag.
			if(levelId == 1)
			{
				SelectPlayerInit.curPlayerCar = 0;
				SelectLevelInit.levelId = 1;
				StaticInfo.SelectSC = "SC2";
				StaticInfo.SelectedLevelIndex = 98;
				StaticInfo.isGuideStory2 = true;
				return;
			}
			else if(levelId >= 2)
			{
				// From level 2 on, a player still on the guide car 0 is switched to the profile's
				// chosen car.
				if(SelectPlayerInit.curPlayerCar == 0)
				{
					SelectPlayerInit.curPlayerCar = StaticInfo.Profile.curPlayerId;
				}									
			}
		}
	
		
		if(StaticInfo.isEightLevel && levelId == 8 && mapId == 0)
		{
			isTempLockNextTip = true;
			return;
		}
		
		if(levelId == 16 && mapId == 2)
		{
			isTempLockNextTip = true;
			return;
		}
		if(!isEnoughStarOpenLevel)
		{
			return;
		}
		
		// Wrapping to level 0 also advances the map, and after the third map it returns to map 0.
		// Example: map 1 level 15 gives level 0 on map 2, SelectedLevelIndex 0 + 2*16 = 32, and
		// scene SelectMapInit.scene[2].
		if(levelId >= 16)
		{
			levelId = 0;
		}
		
		if(levelId % 16 == 0)
		{
			mapId ++;
			if(mapId >= allCount)
			{
				mapId = 0;
			}
		}
		
		SelectLevelInit.levelId = levelId;
		SelectMapInit.mapTypeId = mapId;		
		StaticInfo.SelectedLevelIndex = levelId + SelectMapInit.mapTypeId * 16;
		StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
	}
	
	/// <summary>
	/// Opens a random bonus overlay for a repeat 3-star clear. The grant is applied to the profile
	/// inside CreateRewardTipOne and saved at once.
	/// </summary>
	public void CreateRepeatReward(MonoBehaviour re)
	{
		if(curEndRewardShadow != null)
		{
			return;
		}
		
		curEndRewardShadow = (GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position = new Vector3(0,0,0);
		UIButton backToStartButton = curEndRewardShadow.GetComponent<UIButton>();
		backToStartButton.scriptWithMethodToInvoke = re;
		backToStartButton.methodToInvoke = "EZRewardTip";
		curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		
		// Random.Range with ints excludes the upper bound, so this picks one of cases 0–7: 500 or
		// 3000 coins, 3 green, 3 red, 2 blue, 1 of five stone kinds, 1 yellow, or 2 rockets.
		switch(Random.Range(0,8))
		{
		case 0:
			
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,500,0);
			break;
		case 1:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3000,0);			
			break;
		case 2:
			
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,3,0);
			break;
		case 3:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,3,1);			
			break;
		case 4:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,2,2);
			break;
		case 5:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,1,6);			
			break;
		case 6:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),1,1,5);			
			break;
		case 7:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),2,2,0);			
			break;
		}
		
		UpdateMoneyFont();
		FileOperation.SaveProfile();
	}
	
	/// <summary>
	/// After 2.2 s it opens the 3000-coin guide reward, clears the first guide and double-jump
	/// flags and saves, so the guide does not repeat.
	/// </summary>
	IEnumerator Guide1Coroutine()
	{
		yield return new WaitForSeconds(2.2f);
		CreateGuideRewardTip(endEvent);
		StaticInfo.Profile.isOpenDoubleJump = false;
		StaticInfo.Profile.isGudie1 = false;//引导状态关闭
		FileOperation.SaveProfile();
	}
	
	IEnumerator Guide2Coroutine()
	{
		yield return new WaitForSeconds(2.2f);
		CreateGuideJFDRewardTip(endEvent);
	}
	
	/// <summary>
	/// After 2 s it sets every stone count to exactly 6, replacing the previous amounts rather than
	/// adding to them, saves, and shows guide tip 3.
	/// </summary>
	IEnumerator Guide3Coroutine()
	{
		yield return new WaitForSeconds(2f);
		//送资源
		StaticInfo.Profile.BlackStone = 6;
		StaticInfo.Profile.BlueStone = 6;
		StaticInfo.Profile.RedStone = 6;
		StaticInfo.Profile.YellowStone = 6;
		StaticInfo.Profile.GreenStone = 6;
		StaticInfo.Profile.PurpleStone = 6;
		FileOperation.SaveProfile();
		//TIP
		CreateGuideTip(3);
	}
	
	/// <summary>
	/// Builds a guide tip layer at z -20 whose text depends on id and on
	/// StaticInfo.isEnglishEdition. Its button calls endEvent's "EZGuideTip"+id handler. Ids 5, 6,
	/// 7 and 9 add an icon 7.3 units above the tip. An id without a branch, such as 2, leaves the
	/// prefab's text and method unchanged.
	/// </summary>
	public void CreateGuideTip(int id)
	{
		GameObject tipLayer = (GameObject)Instantiate(guideTip);
		tipLayer.name = "EndGuideTip";
		tipLayer.transform.position = new Vector3(0,0,-20);
		GameObject tip = tipLayer.transform.GetChild(0).gameObject;
		SpriteText font = tip.transform.FindChild("EndGuideFont").GetComponent<SpriteText>();
		UIButton btn = tip.transform.FindChild("EndGuideBtn").GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = endEvent;
		GameObject icon = null;
		if(id == 1)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Wow, your a so talented driver. Now upgrade your precious car!";
			}
			else
			{
				font.Text = "You're such an excellent driver. Now go to upgrade your precious car!";
			}
			
			btn.methodToInvoke = "EZGuideTip1";
		}
		else if(id == 3)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Wow, your a so talented driver. Now upgrade your precious car!";
			}
			else
			{
				font.Text = "哇！！！ 成功挑战，快去抽奖吧！";
			}
			btn.methodToInvoke = "EZGuideTip3";
		}
		else if(id == 4)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Coming soon";//敬请期待
			}
			else
			{
				font.Text = "敬请期待";
			}
			
			btn.methodToInvoke = "EZGuideTip4";
		}
		else if(id == 5)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Gas CD time is so SLOW.. Now upgrade it to get ready for more dangerous levels";
			}
			else
			{
				font.Text = "氮气回复太慢？ 来升级吧！下一关将会陨石满天！！";
			}
			
			icon = (GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconYunShi") );
			icon.transform.position = tip.transform.position + new Vector3(0,7.3f,-1);
			icon.transform.parent = tip.transform;
			btn.methodToInvoke = "EZGuideTip5";
		}
		else if(id == 6)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Tornado is coming in next level. Enjoy the fly in the sky!";
			}
			else
			{
				font.Text = "下一关龙卷风将要来袭！减少飞天冷却时间，无视龙卷风追尾，体验飞翔的感觉！！";
			}
			
			icon = (GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconLJF") );	
			icon.transform.position = tip.transform.position + new Vector3(0,7.3f,-1);
			icon.transform.parent = tip.transform;
			btn.methodToInvoke = "EZGuideTip6";
		}
		else if(id == 7)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Wow, your a so talented driver. Now upgrade your precious car!";
			}
			else
			{
				font.Text = "下一关地面发生剧烈变化补充火箭道具！化身神州X10号！ 再多的灾难也是浮云!";
			}
			
			btn.methodToInvoke = "EZGuideTip7";

			icon = (GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconDiXian") );
			icon.transform.position = tip.transform.position + new Vector3(0,7.3f,-1);
			icon.transform.parent = tip.transform;
		}
		else if(id == 8)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Now switch to be Gao Fu Shuai who is the richest lad on the earth!";
			}
			else
			{
				font.Text = "还在为金币不足而烦恼？来马上变身高富帅！";
			}
			
			btn.methodToInvoke = "EZGuideTip8";
		}
		else if(id == 9)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Now Long Jump to avoid the collapsing buildings";
			}
			else
			{
				font.Text = "下一关建筑将会大批倒塌快去开启二段跳，利用斜坡体验强力的弹跳力!";
			}
			
			
			// Tip 9 has no button: the layer moves 10 units right and the finger flag is raised to
			// point the player elsewhere.
			btn.gameObject.SetActiveRecursively(false);
			tipLayer.transform.position += new Vector3(10,0,0);
			icon = (GameObject)Instantiate(Resources.Load("UI/EndCount/End_IconDaoTa") );	
			icon.transform.position = tip.transform.position + new Vector3(0,7.3f,-1);
			icon.transform.parent = tip.transform;
			
			isShowFinger = true;
			
			GameObject add = GameObject.Find("End_+");
			// Pulls the "End_+" object to z -22, in front of the tip layer at -20, so it stays
			// visible and clickable over it.
			add.transform.position = new Vector3(add.transform.position.x,add.transform.position.y,-22);
		}
		else if(id == 10)
		{
			if(StaticInfo.isEnglishEdition)
			{
				font.Text = "Congrats! You get a free chance to get a reward";
			}
			else
			{
				font.Text = "恭喜您！   获得一次免费抽奖机会！";
			}
			
			btn.methodToInvoke = "EZGuideTip10";
			// Tip 10 also hides its button; IGuideAutoChangeReward calls the handler after 4 s
			// instead.
			btn.gameObject.SetActiveRecursively(false);
		}
	}
	
	/// <summary>
	/// Tip 10 appears 3.3 s after Start and is advanced 4 s later, about 7.3 s in total.
	/// </summary>
	IEnumerator IGuideInReward()
	{
		yield return new WaitForSeconds(3.3f);
		CreateGuideTip(10);
		StartCoroutine(IGuideAutoChangeReward());
	}
	
	public bool IsShowFinger()
	{
		return isShowFinger;
	}
	
	/// <summary>
	/// Opens the guide reward overlay without granting anything; the shadow sits at z 1 and its
	/// click calls endEvent's "EZGuideJFDRewardTip".
	/// </summary>
	public void CreateGuideJFDRewardTip(MonoBehaviour re)
	{
		if(curEndRewardShadow != null)
		{
			return;
		}
		//关闭抽得的提示
		curEndRewardShadow = (GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position = new Vector3(0,0,1);
		curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		UIButton backToStartButton = curEndRewardShadow.GetComponent<UIButton>();
		backToStartButton.scriptWithMethodToInvoke = re;
		backToStartButton.methodToInvoke = "EZGuideJFDRewardTip";
		
		//BUY
		curEndRewardTip = (GameObject)Instantiate(guideRewardTip);
		curEndRewardTip.transform.position = new Vector3(0,0,-2);
	}
	
	/// <summary>
	/// Builds the buy prompt with localized text and an emptied second line. It has no shadow
	/// guard, so each call adds another prompt.
	/// </summary>
	public void CreateGuideJFDRewardTip2()
	{
		GameObject tipObj = (GameObject)Instantiate(guideRewardTip2);
		
		GameObject buyTip = tipObj.transform.FindChild("Select_BuyTip").gameObject;
	
		//文字
		GameObject languageGuide = buyTip.transform.FindChild("Select_BuyLanguageGuide").gameObject;
		SpriteText language = languageGuide.GetComponent<SpriteText>();	
		if(StaticInfo.isEnglishEdition)
		{
			language.Text = "Well done, but this is just the starter！OVER 20 sorts of disaster are in the corner, are you ready to fight？";
		}
		else
		{
			language.Text = "不错！不过这只是开始！ 20多种各式天灾机关在等着您的挑战!你敢接受挑战吗？";
		}
		
		GameObject languageGuide3 = buyTip.transform.FindChild("Select_BuyLanguage").gameObject;
		SpriteText language3 = languageGuide3.GetComponent<SpriteText>();	
		language3.Text = string.Empty;
		
		//YES
		GameObject buyYes = buyTip.transform.FindChild("Select_Yes").gameObject;
		UIButton buyYesBtn = buyYes.GetComponent<UIButton>();
		buyYesBtn.scriptWithMethodToInvoke = endEvent;
		buyYesBtn.methodToInvoke = "EZGuideJFDBuyYes";
		
		//NO
		GameObject buyNo = buyTip.transform.FindChild("Select_No").gameObject;
		UIButton buyNoBtn = buyNo.GetComponent<UIButton>();
		buyNoBtn.scriptWithMethodToInvoke = endEvent;
		buyNoBtn.methodToInvoke = "EZGuideJFDBuyNo";
	}
	
	/// <summary>
	/// Grants 3000 coins through CreateRewardTipOne, moves the amount text to y -8 just in front of
	/// the tip, and hides the HD text. It does not save; Guide1Coroutine saves right after. Without
	/// a profile only the shadow appears.
	/// </summary>
	public void CreateGuideRewardTip(MonoBehaviour re)
	{
		if(curEndRewardShadow != null)
		{
			return;
		}
		
		curEndRewardShadow = (GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position = new Vector3(0,0,0);
		curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
		curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		UIButton backToStartButton = curEndRewardShadow.GetComponent<UIButton>();
		backToStartButton.scriptWithMethodToInvoke = re;
		backToStartButton.methodToInvoke = "EZGuideRewardTip";
		if(StaticInfo.Profile != null)
		{
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3000,0);	
			GameObject font = curEndRewardTip.transform.FindChild("EndFont").gameObject;
			font.transform.position = new Vector3(0,-8f,curEndRewardTip.transform.position.z-0.3f);
			curEndRewardTip.transform.FindChild("EndFontHD").gameObject.SetActiveRecursively(false);
		}
		UpdateMoneyFont();
	}
	
	/// <summary>
	/// Map 0 levels 2, 4, 5, 7 and 9 show guide tips 9, 6, 5, 7 and 8, each only while its profile
	/// guide flag is set. Any other level shows nothing.
	/// </summary>
	public void CreateGuideLevel()
	{
		int mapId = SelectMapInit.mapTypeId;
		int levelId = SelectLevelInit.levelId;
		if(mapId == 0)
		{
			switch(levelId)
			{
			case 2:
				if(StaticInfo.Profile.isGuideBuyJump)
				{
					CreateGuideTip(9);
					isSureGuideLevel = true;
				}
				break;
			case 4:
				if(StaticInfo.Profile.isGuideBuyFly)
				{
					CreateGuideTip(6);	
					isSureGuideLevel = true;				
				}
				break;
			case 5:
				if(StaticInfo.Profile.isGuideUpgrade)
				{
					CreateGuideTip(5);
					isSureGuideLevel = true;
				}
				break;
			case 7:
				if(StaticInfo.Profile.isGuideBuyRocket)
				{
					CreateGuideTip(7);
					isSureGuideLevel = true;
				}
				break;
			case 9:
				if(StaticInfo.Profile.isGuideBuyMoney)
				{
					CreateGuideTip(8);
					isSureGuideLevel = true;
					
				}
				break;
			}
		}
	}
	
	public IEnumerator ICreateGuideLevel()
	{
		yield return new WaitForSeconds(2f);
		CreateGuideLevel();
	}
	
	/// <summary>
	/// Opens the first-clear reward overlay and grants the level's reward from the map table. Map 0
	/// levels 0 and 1 return before creating anything, so no overlay and no grant occur.
	/// </summary>
	public void CreateRewardTip(MonoBehaviour re)
	{
		if(curEndRewardShadow != null)
		{
			return;
		}
		
		int levelId = SelectLevelInit.levelId;
		int mapId = SelectMapInit.mapTypeId;
		if(mapId == 0)
		{
			if(levelId == 0 || levelId == 1)
			{
				//前两关为1颗星到2颗星的引导操作
				return ;
			}
		}
		
		
		curEndRewardShadow = (GameObject)Instantiate(endRewardShadow);
		curEndRewardShadow.transform.position = new Vector3(0,0,0);
		// Odd levels keep shadow children 0 and 2 and hide 1; even levels hide 0 and 2.
		if(levelId % 2 == 1)
		{
			curEndRewardShadow.transform.GetChild(1).gameObject.SetActiveRecursively(false);
		}
		else
		{
			curEndRewardShadow.transform.GetChild(0).gameObject.SetActiveRecursively(false);
			curEndRewardShadow.transform.GetChild(2).gameObject.SetActiveRecursively(false);
		}
		UIButton backToStartButton = curEndRewardShadow.GetComponent<UIButton>();
		backToStartButton.scriptWithMethodToInvoke = re;
		backToStartButton.methodToInvoke = "EZRewardTip";
		switch(mapId)
		{
		case 0:
			SC1Reward(levelId);
			break;
		case 1:
			SC2Reward(levelId);
			break;
		case 2:
			SC3Reward(levelId);
			break;
		}
		UpdateMoneyFont();
		// Saved immediately, so the reward persists even if the player leaves before closing the
		// overlay.
		FileOperation.SaveProfile();
	}
	
	/// <summary>
	/// Acts only while the shadow exists, and then removes both tips with it.
	/// </summary>
	public void DestroyEndRewardTip()
	{
		if(curEndRewardShadow != null)
		{
			Destroy(curEndRewardShadow);
			curEndRewardShadow = null;
			if(curEndRewardTip != null)
			{
				Destroy(curEndRewardTip);
				curEndRewardTip = null;
			}
			if(curEndRewardTip2 != null)
			{
				Destroy(curEndRewardTip2);
				curEndRewardTip2 = null;
			}
		}
	}	
	//pos type 0coin 1gem 2rocket count
	GameObject CreateRewardTipOne(GameObject curERT, Vector3 pos, int type, int count, int gemType)
	{
		// The passed curERT is replaced at once, so callers' first argument has no effect. type 0
		// adds count coins, 1 adds stones chosen by gemType, 2 adds rockets; the other two icons
		// are hidden. Example: (0, 700, 0) adds 700 coins and shows "Coin*700" in English. Without
		// a profile nothing is granted and the prefab text stays.
		curERT = (GameObject)Instantiate(endRewardTip);
		curERT.transform.position = pos;
		SpriteText font = curERT.transform.FindChild("EndFont").GetComponent<SpriteText>();
		if(StaticInfo.Profile != null)
		{
			if(type == 0)
			{
				StaticInfo.Profile.Coins += count;
				if(StaticInfo.isEnglishEdition)
				{
					font.Text = "Coin*"+count.ToString();
				}
				else
				{
					font.Text = "金币+"+count.ToString();
				}
				curERT.transform.FindChild("End_Gem").gameObject.SetActiveRecursively(false);
				curERT.transform.FindChild("End_Fly").gameObject.SetActiveRecursively(false);
			}
			else if(type == 1)
			{
				if(gemType == 0)
				{
					StaticInfo.Profile.GreenStone += count;
					font.Text = "绿宝石x"+count.ToString();
				}
				else if(gemType == 1)
				{
					StaticInfo.Profile.RedStone += count;
					font.Text = "红宝石x"+count.ToString();
				}
				else if(gemType == 2)
				{
					StaticInfo.Profile.BlueStone += count;
					font.Text = "蓝宝石x"+count.ToString();
				}
				else if(gemType == 3)
				{
					StaticInfo.Profile.BlackStone += count;
					font.Text = "黑宝石x"+count.ToString();
				}
				else if(gemType == 4)
				{
					StaticInfo.Profile.PurpleStone += count;
					font.Text = "紫宝石x"+count.ToString();
				}
				else if(gemType == 5)
				{
					StaticInfo.Profile.YellowStone += count;
					font.Text = "黄宝石x"+count.ToString();
				}
				else if(gemType == 6)
				{
					// gemType 6 adds count to five stone kinds. Yellow is not included.
					StaticInfo.Profile.GreenStone += count;
					StaticInfo.Profile.RedStone += count;
					StaticInfo.Profile.BlueStone += count;
					StaticInfo.Profile.BlackStone += count;
					StaticInfo.Profile.PurpleStone += count;
					font.Text = "宝石各x1";
				}
				
				// English builds replace every stone label with one generic text, including the
				// five-kind case.
				if(StaticInfo.isEnglishEdition)
				{
					font.SetCharacterSize(1.8f);
					font.Text ="Random Diamond*"+count.ToString();
				}
				
				curERT.transform.FindChild("End_Fly").gameObject.SetActiveRecursively(false);
				curERT.transform.FindChild("End_Money").gameObject.SetActiveRecursively(false);
			}
			else if(type == 2)
			{
				//火箭喷射器
				StaticInfo.Profile.RocketEjectorCount += count;
				if(StaticInfo.isEnglishEdition)
				{
					font.Text = "Rocket*"+count.ToString();
				}
				else
				{
					font.Text = "火箭喷射器x"+count.ToString();
				}
				
				curERT.transform.FindChild("End_Gem").gameObject.SetActiveRecursively(false);
				curERT.transform.FindChild("End_Money").gameObject.SetActiveRecursively(false);
			}
		}
		return curERT;
	}
	/// <summary>
	/// Map 0 first-clear table. Level 1 gives 3 rockets; other even levels give a centered coin
	/// amount. Odd levels from 3 on give coins at x -15 plus an item at x +15. Levels outside 0–15
	/// grant nothing.
	/// </summary>
	void SC1Reward(int level)
	{
		switch(level)
		{
		case 0:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,300,0);			
			break;
		case 1:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),2,3,0);			
			break;
		case 2:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,700,0);
			break;
		case 3:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,900,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);	
			break;
		case 4:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1100,0);
			break;
		case 5:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1300,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);	
			break;
		case 6:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1500,0);
			break;
		case 7:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1700,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		case 8:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1000,0);
			break;
		case 9:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1200,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,0);	
			break;
		case 10:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1400,0);
			break;
		case 11:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,1600,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);	
			break;
		case 12:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1800,0);
			break;
		case 13:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2000,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);	
			break;
		case 14:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2200,0);
			break;
		case 15:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2400,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		}
	}
	
	/// <summary>
	/// Map 1 first-clear table, with the same layout as SC1Reward and larger coin amounts; odd
	/// levels add a stone or rocket on the right.
	/// </summary>
	void SC2Reward(int level)
	{
		switch(level)
		{
		case 0:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,1900,0);			
			break;
		case 1:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2100,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,1);	
			break;
		case 2:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2300,0);
			break;
		case 3:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2500,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);	
			break;
		case 4:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2700,0);
			break;
		case 5:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2900,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,3);	
			break;
		case 6:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3100,0);
			break;
		case 7:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3300,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		case 8:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2000,0);
			break;
		case 9:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2200,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,0);	
			break;
		case 10:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2400,0);
			break;
		case 11:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,2600,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);	
			break;
		case 12:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,2800,0);
			break;
		case 13:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3000,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);	
			break;
		case 14:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3200,0);
			break;
		case 15:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3000,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		}
	}
	
	/// <summary>
	/// Map 2 first-clear table, with the same layout as the other two and the largest coin amounts.
	/// </summary>
	void SC3Reward(int level)
	{
		switch(level)
		{
		case 0:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,3500,0);			
			break;
		case 1:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,3700,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,4);	
			break;
		case 2:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4100,0);
			break;
		case 3:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4300,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);	
			break;
		case 4:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4500,0);
			break;
		case 5:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4700,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		case 6:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4900,0);
			break;
		case 7:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,5100,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		case 8:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4000,0);
			break;
		case 9:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4200,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,0);	
			break;
		case 10:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4400,0);
			break;
		case 11:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,4200,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),2,1,0);	
			break;
		case 12:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,4800,0);
			break;
		case 13:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,5000,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,2);	
			break;
		case 14:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(0,0,-5),0,5200,0);
			break;
		case 15:
			curEndRewardTip = CreateRewardTipOne(curEndRewardTip,new Vector3(-15,0,-5),0,5400,0);			
			curEndRewardTip2 = CreateRewardTipOne(curEndRewardTip,new Vector3(15,0,-5),1,1,5);	
			break;
		}
	}
	/// <summary>
	/// Creates the spinner only if none exists, so repeated calls do not stack spinners.
	/// </summary>
	public void CreateEndLoading()
	{
		if(curEndLoading == null)
		{
			curEndLoading = (GameObject)Instantiate(endLoading);
			curEndLoading.transform.position = new Vector3(0,0,0);
		}		
	}	
	
	public void DestroyEndLoading()
	{
		if(curEndLoading != null)
		{
			Destroy(curEndLoading);
			curEndLoading = null;
		}		
	}	
}
