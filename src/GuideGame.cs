/*
 * Shows tutorial prompts during a run. Each Create method instantiates a prefab under UIParent,
 * wires its button to one of the EZ handlers on this component by method name, and keeps the
 * instance in one of the cur fields. Update watches those fields every frame: it closes the
 * lightning prompt after five taps, closes the speed-up prompt when gEvent reports a speed-up, and
 * schedules the magnet offer. Most handlers resume play through Time.timeScale and
 * StaticInfo.IsGamePause and close the shared frame through DestoryGuideFrame. The shop prompts
 * chain: the shop tap opens the buy prompt, and buying opens the return prompt.
 */
using UnityEngine;

public class GuideGame : MonoBehaviour {
	
	public GameObject guideClickJump;
	public GameObject guideClickJump2;
	public GameObject guideSpeedUp;
	public GameObject guideSpeedUp2;
	public GameObject guideClickRocket;
	public GameObject guideClickFly;
	public GameObject guideClickShop;
    public GameObject guideClickShopBuy;
    public GameObject guideClickShopReturn;
    public GameObject guideMagnetTip;
    public GameObject guideNitrogenFinger;

    public UIBar bar;
    public GameObject guideClickDangerous;
	private GameObject curContinuationJump; //持续跳跃指引提示
	private GameObject curGuideClickJump; // 跳跃点击指引提示
	private GameObject curGuideSpeedUp;   //加速指引提示
	/// <summary>
	/// Each creator that sets this field except StoryClickDangerous calls DestroyAll first, so any
	/// earlier prompt instance is destroyed before the new one is made.
	/// </summary>
	private GameObject curGuideFrame; //各种指引的框框
	/// <summary>
	/// Set only by CreateClickRocket on levelId 1 and cleared by EZClickRocket;
	/// guide2CreateRocketTime counts up from 0 while it is set.
	/// </summary>
	private bool isGuide2CreateRocket;
	private float guide2CreateRocketTime;
	private float autoDestroyTime;
	private int shopBuyTypeId; //用于记录商店购买道具的类型
	public bool isDangerousTouch; //地雷/红外线触发

	public FingerControl fc;
	public GamingEvent gEvent;
	public GameObject UIParent;
	/// <summary>
	/// Number of taps on the lightning prompt; copied to gEvent.clickdown on each tap.
	/// </summary>
	private int clickdown;
	private float magnetTipTime;

	/// <summary>
	/// GuideTalking of the latest prompt made on level 97 or 98; the completion handlers read its
	/// count to choose which step to report.
	/// </summary>
	private GuideTalking gt;
	/// <summary>
	/// jumpTipCount and speedUpTipCount count the text prompts made so far and pick their Chinese
	/// label.
	/// </summary>
	private int jumpTipCount;
	private int speedUpTipCount;

	private GameObject curNitrogenFinger;
    /// <summary>
    /// 1 = waiting, 2 = show the magnet offer, 3 = done; it only moves forward, so CreateMagnetTip
    /// runs at most once per component.
    /// </summary>
    private int createMagnetTip = 1;

	// Use this for initialization
	void Start () {
		// Without a profile no level prompt is shown, and modelType 2 skips all of them.
		if (StaticInfo.Profile != null)
        {
            if (CoverEvent.modelType == 2)
            {
                return;
            }

			// 剧情关卡指引提示
			if (StaticInfo.SelectedLevelIndex == 97) {

			} else if (SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 3) {
				// The order matters here: CreateGuideNitrogenFinger parents the finger to
				// curGuideFrame, which CreateClickDangerous has just set.
				if(StaticInfo.isEnglishEdition) CreateClickDangerous("One Gas per step");
				else CreateClickDangerous("每次氮气加速消耗一格氮气");

				CreateGuideNitrogenFinger();

			} else if (SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 2) {
			} else if (SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 9) {
				if(StaticInfo.isEnglishEdition) CreateClickDangerous("UFO is coming, keep an eye on the third wave of attack!");
				else CreateClickDangerous(" 外星人入侵地球！！ 小心UFO的第三次攻击");
			} else if (SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 6) {
			}
		}

	}
	 
	// Update is called once per frame
	void Update () {

        // The offer is scheduled only when the first two guide flags are off and the third is on,
        // and only once StaticInfo.CurrentTime passes 20.
        if (StaticInfo.Profile != null && !StaticInfo.Profile.isGudie1 && !StaticInfo.Profile.isGudie2 && StaticInfo.Profile.isGudie3)
        {
            if (StaticInfo.CurrentTime > 20f && createMagnetTip == 1)
            {
                createMagnetTip = 2;
            }
        }
        // Checked in the same Update that set state 2, so the offer shows in that frame; moving to
        // 3 stops CreateMagnetTip from tearing down and rebuilding the frame on later frames.
        if (createMagnetTip == 2)
        {
            CreateMagnetTip();
            createMagnetTip = 3;
        }

		
		if(isGuide2CreateRocket){
			if(curGuideFrame != null){
				guide2CreateRocketTime += Time.deltaTime;
				// From 2.5 seconds on, the game is paused and the frame animation stopped again on
				// every frame until EZClickRocket clears isGuide2CreateRocket.
				if(guide2CreateRocketTime >= 2.5f){
					StaticInfo.IsGamePause = true;
					GameObject GuideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
					GuideFrame.animation.Stop("GuideFrame");
				}
			}
		}

		if (curContinuationJump != null) {
			// Five taps, counted by EZContinuationJump, free the car. clickdown resets with the
			// prompt, so the next prompt counts its own five.
			if(clickdown>=5){
				// Only a car in the Slow state has its speed restored and is set to Walk; in any
				// other state the prompt still closes.
				if(StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow){
					StaticInfo.Player.GetComponent<CarControl>().CarVReturn();
					StaticInfo.Player.GetComponent<CarControl>().CarState=
						CarControl.Player_Car.Walk;
				}
				clickdown = 0;

				Destroy(curContinuationJump);
				curContinuationJump = null;
				Time.timeScale = 1f;
				StaticInfo.IsGamePause = false;
			}
		}
		
		if(curGuideSpeedUp != null){
			// The prompt closes on the first frame gEvent reports a speed-up, and gt.count (2, 3
			// or 5) picks which speed-up step is reported complete.
			if(gEvent.isSpeedUp){
				if(gt != null){
					if(gt.count == 2){
						TestTalkingData.MissionCompleted("新手教程加速1");
					} else if(gt.count == 3){
						TestTalkingData.MissionCompleted("新手教程加速2");
					} else if(gt.count == 5){
						TestTalkingData.MissionCompleted("新手教程加速3");
					}
				}
				Destroy(curGuideSpeedUp);
				curGuideSpeedUp = null;
				Time.timeScale = 1f;
				StaticInfo.IsGamePause = false;
			}
		}
		
		// The flag is cleared at the end of every Update, whether or not a prompt was open, so a
		// speed-up only counts in the frame it is seen.
		gEvent.isSpeedUp = false;

	}

	//生成跳跃指引,参数用于标志哪一类指引
	public void CreateClickJump(bool NoText){
		// While a jump prompt is still shown, the call does nothing, so repeated calls never stack
		// prompts.
		if(curGuideClickJump == null){
			if(!NoText){
				curGuideClickJump = (GameObject)Instantiate(guideClickJump);
				// Position is set before parenting, and assigning transform.parent keeps the world
				// position, so the prompt sits 2 units toward -z from UIParent.
				curGuideClickJump.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
				curGuideClickJump.transform.parent = UIParent.transform;
				// Setting count right after Instantiate takes effect because GuideTalking reads it
				// in Start, which Unity runs later, not inside Instantiate.
				if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
					gt = curGuideClickJump.GetComponent<GuideTalking>();
					gt.count = 0;
				}

				jumpTipCount++;
				GameObject GuideFrame = curGuideClickJump.transform.FindChild("GuideFrame").gameObject;
				SpriteText GuideFrame_SpriteText = GuideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();
				UIButton btn = curGuideClickJump.transform.FindChild("GuideFrame").GetComponent<UIButton>();
				btn.scriptWithMethodToInvoke = this;
				// The handler is named as a string, so this must keep matching EZClickJump.
				btn.methodToInvoke = "EZClickJump";

                // The English text ignores the count. On the Chinese side, a count above 8 leaves the
                // prefab's own text.
                if (StaticInfo.isEnglishEdition) GuideFrame_SpriteText.Text = "Tap the screen to jump";
                else
                { 
		            if(jumpTipCount==1){
                        GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                    }
		            else if(jumpTipCount==2){
                        GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                    }
		            else if(jumpTipCount==3){
                        GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                    }
		            else if(jumpTipCount==4){
                        GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                    }
		            else if(jumpTipCount == 5){
                        // Of the Chinese labels, only the fifth text prompt gets the double-jump
                        // label; for example, the fourth call shows the plain jump label.
                        GuideFrame_SpriteText.Text = "空中 + 跳跃 = 二段跳跃";
                    }
		            else if(jumpTipCount == 6){
                        GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                    }
                    else if (jumpTipCount == 7) GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                    else if (jumpTipCount == 8) GuideFrame_SpriteText.Text = "点击屏幕 = 跳跃";
                }

			} else {

                // The NoText variant uses the second prefab, sets no label and leaves jumpTipCount
                // unchanged.
                curGuideClickJump = (GameObject)Instantiate(guideClickJump2);
				curGuideClickJump.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
				curGuideClickJump.transform.parent = UIParent.transform;
				UIButton btn = curGuideClickJump.transform.FindChild("GuideFrame").GetComponent<UIButton>();
				btn.scriptWithMethodToInvoke = this;
				btn.methodToInvoke = "EZClickJump";

                if (!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97)
                {
                    gt = curGuideClickJump.GetComponent<GuideTalking>();
                    // count 1 marks the second jump step for reporting.
                    gt.count = 1;
                }

			}
		}
	}
	
	//生成连续跳跃指引,该指引无需点击生存组件,自动消失
	public void CreateContinuationJump(){
		if(curContinuationJump == null){
			CarControl cc = StaticInfo.Player.GetComponent<CarControl>();
            // The coroutine runs on this component, so it stops if this object is disabled or
            // destroyed.
            StartCoroutine(cc.thunderHitCar());
			
			// Reuses the jump prefab but does not touch jumpTipCount, and its button goes to
			// EZContinuationJump, so taps only add to clickdown and Update closes it at five.
			curContinuationJump = (GameObject)Instantiate(guideClickJump);
			curContinuationJump.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
			curContinuationJump.transform.parent = UIParent.transform;
			// The jump prompt's label sits under GuideFrame.
			SpriteText GuideFrame_SpriteText = curContinuationJump.transform.FindChild("GuideFrame").FindChild("FrameFont").GetComponent<SpriteText>();

            if (StaticInfo.isEnglishEdition) GuideFrame_SpriteText.Text = "Tap the screen for five times to free the lightning";
            else GuideFrame_SpriteText.Text = "连点5下屏幕 = 解除闪电";

			UIButton btn = curContinuationJump.transform.FindChild("GuideFrame").GetComponent<UIButton>();
			btn.scriptWithMethodToInvoke = this;
			btn.methodToInvoke = "EZContinuationJump";
		}
	}
	
	//生成氮气加速指引
	public void CreateSpeepUp(bool NoText){
		if(curGuideSpeedUp == null){
			if(!NoText){
                // Counted before the label is chosen, so the first text prompt uses case 1; a
                // count above 9 keeps the prefab's own text on the Chinese side.
                speedUpTipCount++;
                curGuideSpeedUp = (GameObject)Instantiate(guideSpeedUp);
                curGuideSpeedUp.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
                curGuideSpeedUp.transform.parent = UIParent.transform;
                if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
                    gt = curGuideSpeedUp.GetComponent<GuideTalking>();
                    gt.count = 2;
                }

                GameObject GuideFrame = curGuideSpeedUp.transform.FindChild("GuideFrame").gameObject;
                SpriteText GuideFrame_SpriteText = GuideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();

                if (StaticInfo.isEnglishEdition) GuideFrame_SpriteText.Text = "Slide to right to step the gas";
                else
                { 
                    if(speedUpTipCount==1) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if(speedUpTipCount==2) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if(speedUpTipCount==3) GuideFrame_SpriteText.Text = "向前划 x N = 连续加速";
                    else if(speedUpTipCount==4) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if (speedUpTipCount == 5) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if (speedUpTipCount == 6) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if (speedUpTipCount == 7) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if (speedUpTipCount == 8) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                    else if (speedUpTipCount == 9) GuideFrame_SpriteText.Text = "向前划 = 氮气加速";
                }
			} else {
                    curGuideSpeedUp = (GameObject)Instantiate(guideSpeedUp2);
                    curGuideSpeedUp.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
                    curGuideSpeedUp.transform.parent = UIParent.transform;
                    // NoText prompts report the second speed-up step on level 97 and the third on
                    // level 98; on other levels gt is left as it was.
                    if(!StaticInfo.Profile.isBuyGame){
                        if(StaticInfo.SelectedLevelIndex == 97){
                            gt = curGuideSpeedUp.GetComponent<GuideTalking>();
                            gt.count = 3;
                        }
                        if(StaticInfo.SelectedLevelIndex == 98){
                            gt = curGuideSpeedUp.GetComponent<GuideTalking>();
                            gt.count = 5;
                        }
                    }
			}
		}
	}
	
	//生成点击火箭指引
	public void CreateClickRocket(){
		// DestroyAll also removes any open jump, lightning or speed-up prompt.
		DestroyAll();
		curGuideFrame = (GameObject)Instantiate(guideClickRocket);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 98){
			gt = curGuideFrame.GetComponent<GuideTalking>();
			gt.count = 4;
		}

		UIButton btn = curGuideFrame.transform.FindChild("Btn_Rocket").GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "EZClickRocket";
		//比赛第一关
		if(SelectLevelInit.levelId==1){
			// On levelId 1 the frame gets a destroyTime of 99999 seconds so GuideObjDestroy leaves
			// it up until the player taps, and Update's timer restarts from zero.
			isGuide2CreateRocket = true;
			guide2CreateRocketTime = 0f;
			GuideObjDestroy gOD = curGuideFrame.GetComponent<GuideObjDestroy>();
			gOD.destroyTime = 99999f;
		}
	}

	//生成点击飞碟指引
	public void CreateClickFly(){
		DestroyAll();
		curGuideFrame = (GameObject)Instantiate(guideClickFly);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIButton btn = curGuideFrame.transform.FindChild("Btn_fly").GetComponent<UIButton>();
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "EZClickFly";

		// The fly item is granted and the shown counts refreshed as soon as the prompt appears,
		// before any tap.
		StaticInfo.Profile.FlyEjectorCount ++;
		gEvent.ChangePropText();
	}

    //氮气不够时弹出的购买商店提示
    public void CreateClickShopBuy()
    {
        DestroyAll();
        curGuideFrame = (GameObject)Instantiate(guideClickShopBuy);
        curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0, 0, -2);
        curGuideFrame.transform.parent = UIParent.transform;
        // Buying is wired to EZClickShopBuy, which gives a rocket item and then opens the return
        // prompt.
        UIButton btn = curGuideFrame.transform.FindChild("BuyButton").GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "EZClickShopBuy";
    }

	//生成点击商店指引
	public void CreateClickShop(){
		DestroyAll();
		curGuideFrame = (GameObject)Instantiate(guideClickShop);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;
		UIBtnChangePanel btn = curGuideFrame.transform.FindChild("Btn_Shop").GetComponent<UIBtnChangePanel>();
		// An object named UIPanelManager must exist in the scene, or GetComponent on the null Find
		// result throws.
		UIPanelManager uIpm = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
		btn.panelManager = uIpm;
		// The shop button both switches to ShopPanel and calls EZClickShop, which keeps play
		// paused and opens the buy prompt.
		btn.panel = "ShopPanel";
		btn.scriptWithMethodToInvoke = this;
		btn.methodToInvoke = "EZClickShop";
	}

    //生成点击商店指引返回
    public void CreateClickShopReturn()
    {
        DestroyAll();
        curGuideFrame = (GameObject)Instantiate(guideClickShopReturn);
        curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0, 0, -2);
        curGuideFrame.transform.parent = UIParent.transform;
        UIBtnChangePanel btn = curGuideFrame.transform.FindChild("ShopReturn").GetComponent<UIBtnChangePanel>();
        UIPanelManager uIpm = GameObject.Find("UIPanelManager").GetComponent<UIPanelManager>();
		btn.panelManager = uIpm;

        // Tapping return switches back to GamingPanel and calls EZClickShopReturn, which ends the
        // pause.
        btn.panel = "GamingPanel";
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "EZClickShopReturn";
    }
    //生成购买磁铁控件
    public void CreateMagnetTip()
    {
        
        DestroyAll();
        curGuideFrame = (GameObject)Instantiate(guideMagnetTip);
        curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0, 0, -2);
        curGuideFrame.transform.parent = UIParent.transform;

        UIButton btn = curGuideFrame.transform.FindChild("GuideBtnYes").GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "EZMagnetBuyYes";


        UIButton btn2 = curGuideFrame.transform.FindChild("GuideBtnNo").GetComponent<UIButton>();
        btn2.scriptWithMethodToInvoke = this;
        btn2.methodToInvoke = "EZMagnetBuyNo";
        
        // Play stays paused until one of the two EZMagnetBuy handlers runs.
        StaticInfo.IsGamePause = true;
    }

    //生成危险字样提示
	public void CreateClickDangerous(string str){
		DestroyAll();
		curGuideFrame = (GameObject)Instantiate(guideClickDangerous);
		curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0,0,-2);
		curGuideFrame.transform.parent = UIParent.transform;

		GameObject GuideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
		SpriteText GuideFrame_SpriteText = GuideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();
		GuideFrame_SpriteText.Text = str;
	}

    /// <summary>
    /// Unlike CreateClickDangerous, leaves other prompts in place, removes the frame's Animation
    /// component and lets GuideObjDestroy remove the note after 6 seconds.
    /// </summary>
    public void StoryClickDangerous(string str)
    {
        curGuideFrame = (GameObject)Instantiate(guideClickDangerous);
        curGuideFrame.transform.position = UIParent.transform.position + new Vector3(0, 0, -2);
        curGuideFrame.transform.parent = UIParent.transform;

        GuideObjDestroy gO = curGuideFrame.GetComponent<GuideObjDestroy>();
        gO.destroyTime = 6f;

        GameObject GuideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;

        if (GuideFrame.animation != null)
        {
            Destroy(GuideFrame.animation);
        }
        SpriteText GuideFrame_SpriteText = GuideFrame.transform.FindChild("FrameFont").GetComponent<SpriteText>();
        GuideFrame_SpriteText.Text = str;
    }
	
	//用来销毁指引提示帧
	public void DestoryGuideFrame(){
        // Time scale is reset only when a frame existed, but the impulse below is applied on every
        // call.
        if (curGuideFrame != null)
        {
            Destroy(curGuideFrame);
            curGuideFrame = null;
            Time.timeScale = 1f;
        }
		// Pushes the car along X by its Force_X, so every handler that closes a frame gives the
		// car this push.
		StaticInfo.Player.transform.rigidbody.AddForce(StaticInfo.Player.GetComponent<CarControl>().Force_X,0,0,ForceMode.Impulse);
	}
	
	//--------------------------UIButton.声明
	void EZContinuationJump(){
		// Taps after the prompt is gone are ignored.
		if(curContinuationJump != null){
			clickdown ++;
			gEvent.clickdown = clickdown;
		}
	}
	
	void EZClickDangerous(){
	
	}
	
	void EZClickJump(){
		if(curGuideClickJump != null){
			Destroy(curGuideClickJump);
			curGuideClickJump = null;
			// IsGamePause is left as it is here; only time scale is restored.
			Time.timeScale = 1f;

			if(gt != null){
				if(gt.count == 0){
					TestTalkingData.MissionCompleted("新手教程跳跃1");
				} else if(gt.count == 1){
					TestTalkingData.MissionCompleted("新手教程跳跃2");
				}
			}
		}
		// The car jumps on every tap of this button, with or without a prompt open.
		StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
	}
	
	void EZClickRocket(){
		// Cleared first so Update stops re-pausing the game once the rocket is used.
		isGuide2CreateRocket = false;
        if (StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
        {
            if (SelectMapInit.mapTypeId == 0 && SelectLevelInit.levelId == 1)
            {
                // An object named GameUIData must exist in the scene for map 0 level 1.
                GameUIData gameUIData = GameObject.Find("GameUIData").GetComponent<GameUIData>();
                gameUIData.OpenRocket();
            }
            
		    if(gt != null){
			    if(gt.count == 4){
				    TestTalkingData.MissionCompleted("新手教程火箭按钮");
                }
		    }
        }

		StaticInfo.Player.GetComponent<CarControl>().Rocket_Car();
		gEvent.ChangePropText();
		Time.timeScale = 1f;
		// Needs curGuideFrame still set with a GuideFrame child carrying an Animation;
		// DestoryGuideFrame removes the whole prompt right after.
		GameObject GuideFrame = curGuideFrame.transform.FindChild("GuideFrame").gameObject;
		GuideFrame.animation.Play("GuideFrame");
		StaticInfo.IsGamePause = false;
		DestoryGuideFrame();
	}
	
	void EZClickFly(){
		StaticInfo.Player.GetComponent<CarControl>().Btn_Fly();
		gEvent.ChangePropText();
		Time.timeScale = 1f;
		// Unlike EZClickRocket, this leaves IsGamePause unchanged.
		DestoryGuideFrame();
	}
	
	//点击商店后切换
	void EZClickShop(){
		DestoryGuideFrame();
        // Play stays paused across the switch to the shop panel while the buy prompt is shown.
        StaticInfo.IsGamePause = true;
        CreateClickShopBuy();
	}

    //商店指引返回
    void EZClickShopReturn()
    {
        DestoryGuideFrame();
        StaticInfo.IsGamePause = false;
    }

    //购买商店指引
    void EZClickShopBuy()
    {
        if(StaticInfo.Profile != null){
			// The rocket item is added and the profile saved at once, then the return prompt is
			// shown with play still paused.
			StaticInfo.Profile.RocketEjectorCount++;
			gEvent.ChangePropText();
			FileOperation.SaveProfile();
        }
        DestoryGuideFrame();
        StaticInfo.IsGamePause = true;
		CreateClickShopReturn();
    }

    //是否购买磁铁
    void EZMagnetBuyYes()
    {
        if (StaticInfo.Profile != null)
        {

                // Yes and No differ only in the value stored in isOpenMagnet; both unpause,
                // restore time and save only when a profile exists.
                StaticInfo.Profile.isOpenMagnet = true;
                StaticInfo.IsGamePause = false;
                Time.timeScale = 1f;
                FileOperation.SaveProfile();
        }
        DestoryGuideFrame();
    }

    void EZMagnetBuyNo()
    {
        if (StaticInfo.Profile != null)
        {
             StaticInfo.Profile.isOpenMagnet = false;
                StaticInfo.IsGamePause = false;
                Time.timeScale = 1f;
                FileOperation.SaveProfile();
        }

        DestoryGuideFrame();
    }

    //加载关卡不适用的摧毁
	public void DestroyAll(){
		if(curContinuationJump != null){
			Destroy(curContinuationJump);
		}
		if(curGuideClickJump != null){
			Destroy(curGuideClickJump);
		}
		if(curGuideSpeedUp != null){
			Destroy(curGuideSpeedUp);
		}
		if(curGuideFrame != null){
			Destroy(curGuideFrame);
		}
	}

	public void CreateGuideNitrogenFinger(){
		if(curNitrogenFinger == null){
			
			// All five bar values are filled to 1 before the finger appears.
			bar.UIBar_Value1.Value = 1f;
			bar.UIBar_Value2.Value = 1f;
			bar.UIBar_Value3.Value = 1f;
			bar.UIBar_Value4.Value = 1f;
			bar.UIBar_Value5.Value = 1f;

			curNitrogenFinger = (GameObject)Instantiate(guideNitrogenFinger);
			curNitrogenFinger.transform.position = UIParent.transform.position + new Vector3(0,0,18);
			// Requires curGuideFrame to be set, which Start ensures by calling
			// CreateClickDangerous first; the +18 z offset differs from the -2 used elsewhere.
			curNitrogenFinger.transform.parent = curGuideFrame.transform;
		}
	}
}
