/*
 * Runs the in-race UI for the car game. EZButton callbacks freeze or restore Time.timeScale for
 * the pause, shop and exit panels. Menu returns show a loading prefab and hide the game UI, and
 * purchases are started here with their results arriving in BuyComplete. On Android, Update sends
 * touches through TouchEvent to the Click handlers, which turn taps into jumps and a quick
 * rightward swipe into a speed-up on the player's CarControl. The guards mostly read shared static
 * state in StaticInfo: the pause flag, elapsed time, profile and player.
 */
using UnityEngine;
/// <summary>
/// UI的EZButton消息事件
/// </summary>
public class GamingEvent : MonoBehaviour {
    /// <summary>
	/// Enter as soon as the Script loads.
	/// </summary>
    void Start()
    {
        // Stored once so that EZReload can reload the same scene by name from the pause panel.
        curScene = Application.loadedLevelName;
        // Found by name, so a GameObject called UICamera must exist when Start runs.
        uiCamera = GameObject.Find("UICamera").camera;

        // Shows the rocket count at once instead of waiting for the first item use.
        ChangePropText();

        // Without the bought-game flag the pause and shop buttons are hidden. EZStop also returns
        // early and the Escape handling in Update is skipped.
        if (!StaticInfo.Profile.isBuyGame)
        {
            pauseBtn.SetActiveRecursively(false);
            shopBtn.SetActiveRecursively(false);
        }
    }
    string curScene = string.Empty; //和UIPause脚本中相同
    /// <summary>
    /// Holds Time.timeScale as captured just before EZStop or EZGameShop set it to 0.
    /// </summary>
    float curTimeScale;
    public GameObject gamePanel;
    public GameUIData uiData;
    public GameObject pauseBtn;
    public GameObject shopBtn;
    /// <summary>
    /// 引用摄像机
    /// </summary>
    Camera uiCamera;
    public SpriteText rocketText;
    public GameObject exitGame;        //退出游戏预设
    GameObject curExitGame;     //当前创建的退出游戏
    /// <summary>
    /// Cleared after the first qualifying Update, so the panel names are assigned to the pause and
    /// shop buttons only once.
    /// </summary>
    bool isPanelNameUnset = true;
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update()
    {
        // The back key and button setup only run once the game is unpaused and
        // StaticInfo.CurrentTime has reached 3.
        if (!StaticInfo.IsGamePause && StaticInfo.CurrentTime >= 3.0f)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && StaticInfo.Profile.isBuyGame)
                {
                    // The back key first closes any open evaluation popup.
                    if (uiData.curEvaluate != null)
                    {
                        Destroy(uiData.curEvaluate);
                        uiData.curEvaluate = null;
                    }

                    // The exit dialog opens only when no win tip or revive popup is showing and HP
                    // is above 0. CreateExitGame also requires the game panel to be active.
                    if (uiData.curWinTip == null && uiData.curRevive == null && StaticInfo.HP > 0)
                    {
                        CreateExitGame();
                    }
                }
            }

            //防止点击下拉菜单
            if (isPanelNameUnset)
            {
                if (pauseBtn.active)
                {
                    UIBtnChangePanel uiB = pauseBtn.GetComponent<UIBtnChangePanel>();
                    uiB.panel = "PausePanel";
                }
                if (shopBtn.active)
                {
                    // This button is looked up by the name Btn_Shop rather than through shopBtn,
                    // so an object with that name and a UIBtnChangePanel must exist.
                    UIBtnChangePanel uiS = GameObject.Find("Btn_Shop").GetComponent<UIBtnChangePanel>();
                    uiS.panel = "ShopPanel";
                }
                isPanelNameUnset = false;
            }
        }

        // Touch input is read on every unpaused frame, even inside the first 3 seconds.
        if (!StaticInfo.IsGamePause)
        {
            TouchEvent();
        }
    }

    #region EZCargame

    /// <summary>
    /// 飞行按钮
    /// </summary>
    void EZCarFly()
    {
        // Ignored while paused or while CarControl reports that the fly button is cooling down.
        if (StaticInfo.IsGamePause || StaticInfo.Player.GetComponent<CarControl>().FlyBtnCD)
            return;

        if (StaticInfo.Profile != null)
        {
            // While either guide flag is set, the item buttons do nothing.
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2)
            {
                return;
            }
        }

        StaticInfo.Player.GetComponent<CarControl>().Btn_Fly();
        // Refreshes the rocket label after the car action runs.
        ChangePropText();

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// 火箭炮按钮
    /// </summary>
    void EZCarRocket()
    {
        // A rocket count of 0 disables the button. The count itself is not changed in this method;
        // ChangePropText only re-reads it afterwards.
        if (StaticInfo.IsGamePause || StaticInfo.Profile.RocketEjectorCount == 0)
            return;

        if (StaticInfo.Profile != null)
        {
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2)
            {
                return;
            }
        }

        StaticInfo.Player.GetComponent<CarControl>().Rocket_Car();
        ChangePropText();

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// 游戏内使用道具后改变道具的数量文字
    /// </summary>
    public void ChangePropText()
    {
        // When Profile is null the label keeps its previous text.
        if (StaticInfo.Profile != null)
        {
            rocketText.Text = StaticInfo.Profile.RocketEjectorCount.ToString();
        }
    }

    #endregion

    #region EZPause

    /// <summary>
    /// 暂停按钮
    /// </summary>
    void EZStop()
    {
        if (!StaticInfo.Profile.isBuyGame)
        {
            return;
        }

        // Pause is refused while already paused, before 3 seconds of play, or while an evaluation
        // frame is open.
        if (StaticInfo.IsGamePause || StaticInfo.CurrentTime < 3.0f || uiData.curEvaluateFrame != null)
        {
            return;
        }
        if (uiData.curEvaluate != null)
        {
            Destroy(uiData.curEvaluate);
            uiData.curEvaluate = null;
        }
        // A time scale of 0 freezes everything driven by Time.deltaTime. EZPauseReturn later sets
        // the scale to 1 rather than reading curTimeScale.
        curTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }
   
    /// <summary>
    /// 暂停重新加载
    /// </summary>
    void EZReload()
    {
        // Time.timeScale is global and survives a scene load, so it is reset first or the reloaded
        // scene would start frozen.
        Time.timeScale = 1.0f;
        // Set before LoadLevel so the loading code in the next scene can read it.
        LoadingInit.loadType = 0;
        Application.LoadLevel(curScene);

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    void EZPauseReturn()
    {
        Time.timeScale = 1.0f;

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    void EZPauseRestart()
    {
        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }

        // Resets speed before the loading prefab takes over. This path does not set
        // LoadingInit.loadType or UISkip.curScene itself.
        Time.timeScale = 1.0f;

        GameObject prefabs = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
        prefabs.transform.position = uiData.UIParent.transform.position;
        // Renaming removes the "(Clone)" suffix that Unity adds to instantiated objects.
        prefabs.name = "LoadingPrefabs";

        // Deactivates the whole in-game UI tree while the loading prefab is shown.
        uiParent.SetActiveRecursively(false);

        // Releases assets that are no longer referenced and forces a garbage collection before the
        // next scene.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
		
    /// <summary>
    /// 暂停界面的选关按钮
    /// </summary>
    void EZPauseSelectLevel()
    {
        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }

        Time.timeScale = 1.0f;
        // Mode 2 is the one the comment marks as leaderboard mode. With an active CurrentRank, the
        // rank is cleared and UISkip target 4 is used; without one, target 0 is used.
        if (CoverEvent.modelType == 2)//排行榜模式下
        {
            if (StaticInfo.CurrentRank != null)
            {
                StaticInfo.CurrentRank = null;
                LoadingInit.loadType = 3;
                UISkip.curScene = 4;
                
                ChangeLoading();
                // Setting the pause flag stops Update from handling touches and the back key while
                // loading.
                StaticInfo.IsGamePause = true;
            }
            else
            {
                LoadingInit.loadType = 3;
                UISkip.curScene = 0;
                
                ChangeLoading();
                StaticInfo.IsGamePause = true;
            }
        }
        else
        {
            // Outside mode 2 the target is 1. On Android the level is then reported as failed,
            // under a name built from the map type and level id.
            LoadingInit.loadType = 3;
            UISkip.curScene = 1;
            
            ChangeLoading();
            StaticInfo.IsGamePause = true;

            if (Application.platform == RuntimePlatform.Android) 
            {
                // For example, mapTypeId 1 with levelId 7 gives "海滩7". A mapTypeId outside 0 to 2
                // leaves levelName at its previous value.
                if (SelectMapInit.mapTypeId == 0)
                {
                    StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
                }
                else if(SelectMapInit.mapTypeId == 1)
                {
                    StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
                }
                else if (SelectMapInit.mapTypeId == 2)
                {
                    StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
                }

                TestTalkingData.MissionFailed(StaticTalkingData.levelName, "返回菜单");
            }
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// Shared by every menu-return path: it spawns the loading prefab, stretches its progress line
    /// on wide screens and hides the game UI.
    /// </summary>
    void ChangeLoading()
    {
        GameObject prefabs = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
        prefabs.transform.position = uiData.UIParent.transform.position;
        prefabs.name = "LoadingPrefabs";

        GameObject loadingLine = prefabs.transform.FindChild("Loading_Line").gameObject;
        // Example: at 1280x720 the ratio is 1.78, which is above 5/3. The scale becomes 1280/800 =
        // 1.6, clamped to 432/400 = 1.08. At 800x480 the ratio equals 5/3 exactly, so the line
        // keeps its scale.
        float fR = Screen.width * 1f / Screen.height;
        if (fR > (5f / 3))
        {
            fR = Screen.width / 800.0f;
            if (fR > (432.0f / 400))
                fR = 432.0f / 400.0f;
            loadingLine.transform.localScale = new Vector3(fR, 1.0f, 1.0f);
        }

        uiParent.SetActiveRecursively(false);
    }

    /// <summary>
    /// 暂停界面的Home按钮事件
    /// </summary>
    void EZPauseHome()
    {
        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }

        // Home always clears any active rank before leaving.
        if (StaticInfo.CurrentRank != null)
        {
            StaticInfo.CurrentRank = null;
        }

        Time.timeScale = 1.0f;
        // Home always uses loadType 3 and UISkip target 4, whatever the mode.
        LoadingInit.loadType = 3;
        UISkip.curScene = 4;

        ChangeLoading();
        StaticInfo.IsGamePause = true;

        // Failure reporting is skipped in mode 2.
        if (CoverEvent.modelType != 2)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (SelectMapInit.mapTypeId == 0)
                {
                    StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
                }
                else if (SelectMapInit.mapTypeId == 1)
                {
                    StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
                }
                else if (SelectMapInit.mapTypeId == 2)
                {
                    StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
                }

                TestTalkingData.MissionFailed(StaticTalkingData.levelName, "返回菜单");
            }
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    #endregion

    #region EZGameShop

    /// <summary>
    /// 游戏界面的可购买道具菜单打开
    /// </summary>
    void EZGameShop()
    {
        if (StaticInfo.Profile != null)
        {
            // The shop has a third guide flag check that the item buttons do not have.
            if (StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3)
            {
                return;
            }
        }

        // Uses the same timing and popup guards as EZStop.
        if (StaticInfo.IsGamePause || StaticInfo.CurrentTime < 3.0f || uiData.curEvaluateFrame != null)
        {
            return;
        }

        curTimeScale = Time.timeScale;
        Time.timeScale = 0.0f;

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// 游戏界面的可购买道具菜单关闭
    /// </summary>
    void EZGameShopReturn()
    {
        // Closing the shop sets the speed to 1.
        Time.timeScale = 1.0f;

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    #endregion EZGameShop

    #region Buy
    /// <summary>
    /// check是否购买成功
    /// </summary>
    /// <param name="pr"></param>
    /// <param name="key"></param>
    void BuyComplete(PurchaseAgent.PurchaseResult pr, string key)
    {
        // Only two product keys are handled; results for any other key are ignored. A success on
        // this key records the charge and sets isBuySucceed, but no item is granted in this
        // method.
        if (key == "com.peltador.speedandgay.iap03")
        {
            if (pr == PurchaseAgent.PurchaseResult.SUCCESS)
            {
                TestTalkingData.OnChargeRequest("003", "火箭喷射器", 1, 1);
                TestTalkingData.OnChargeSuccess("003");
                isBuySucceed = true;
            }
        }
        else if (key == "com.peltador.speedandgay.iap06")//复活
        {
            // For the revive key, sureRevive becomes 1 on success and 2 on cancel or failure. Any
            // other result leaves it unchanged.
            if (pr == PurchaseAgent.PurchaseResult.SUCCESS)
            {
                TestTalkingData.OnChargeRequest("006", "原地复活", 1, 1);
                TestTalkingData.OnChargeSuccess("006");
                uiData.sureRevive = 1;
            }
            else if (pr == PurchaseAgent.PurchaseResult.CANCEL || pr == PurchaseAgent.PurchaseResult.FAIL)
            {
                uiData.sureRevive = 2;
            }
        }
    }

    /// <summary>
    /// 游戏界面的可购买道具菜单（新版）
    /// </summary>
    void EZGameShopBtn1()
    {
        // clickNum records which shop button was pressed. Only button 1 starts a purchase; buttons
        // 2 and 3 set isBuySucceed directly.
        clickNum = 1;
        isSureBuy = true;

        // BuyComplete is called back with the result and key, and sets isBuySucceed only on
        // success.
        PurchaseAgent.Purchase("com.peltador.speedandgay.iap03", BuyComplete);

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    bool isSureBuy = false;
    public bool isBuySucceed;
    public int clickNum;

    /// <summary>
    /// 游戏界面的可购买道具菜单（复活无限次 新版）
    /// </summary>
    void EZGameShopBtn2()
    {
        clickNum = 2;
        isBuySucceed = true;

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// 游戏界面的可购买道具菜单（新版）
    /// </summary>
    void EZGameShopBtn3()
    {
        // Button 3 is refused when the magnet is already open or the current car index is 0. Both
        // checks apply only when a Profile exists.
        if (StaticInfo.Profile != null)
        {
            if (StaticInfo.Profile.isOpenMagnet)
            {
                return;
            }
            if (SelectPlayerInit.curPlayerCar == 0)
            {
                return;
            }
        }
        
        clickNum = 3;
        isBuySucceed = true;

        if (StaticInfo.ScenesMusic != null)
        {
            StaticInfo.ScenesMusic.Play("SE_UI_Public_Click");
        }
    }

    /// <summary>
    /// （新版）
    /// </summary>
    void EZReviveYes()
    {
        // The purchase is requested, the profile saved and the revive popup destroyed at once. The
        // outcome reaches uiData.sureRevive later, through BuyComplete.
        isSureBuy = true;

        PurchaseAgent.Purchase("com.peltador.speedandgay.iap06", BuyComplete);

        FileOperation.SaveProfile();
        uiData.DestroyRevive();
    }

    /// <summary>
    /// （新版）
    /// </summary>
    void EZReviveNo()
    {
        uiData.DotShowPlayerHp();
        uiData.isDotRevive = true;
        // 2 is the same value BuyComplete sets for a cancelled or failed revive purchase.
        uiData.sureRevive = 2;
        uiData.DestroyRevive();
    }

    #endregion

    #region TouchEvent

    /// <summary>
    /// True while a swipe is being tracked. It blocks tap jumps until ClickDragEnd runs or the 0.5
    /// second window runs out.
    /// </summary>
    bool isGlide = false;

    /// <summary>
    /// Seconds added up across ClickDragMove calls. A swipe only counts inside 0.5 seconds.
    /// </summary>
    float fTime = 0;

    //起手的位置 
    Vector3 lastPos;
    //手指的位置 
    Vector3 lastFingerPos;
    /// <summary>
    /// Set when the current swipe has moved right by more than 50 pixels within the time window.
    /// ClickDragEnd then tries speedUP.
    /// </summary>
    bool isThruster = false;

    /// <summary>
    /// Counts taps while the car is Slow. On the fifth tap CarVReturn is called and the car goes
    /// back to Walk.
    /// </summary>
    public int clickdown = 0;//跳跃有无滑倒事件

    public bool isSpeedUp;
    /// <summary>
    /// When true, the next qualifying tap skips the jump and clears the flag instead.
    /// </summary>
    public bool Speed;
    public UIBar uibar;

    void EZPlayerJump()
    {
        if (isGlide)
        {
            return;
        }

        // clickdown is incremented before the pause check, so taps made while paused still add to
        // the count.
        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow)
        {
            clickdown++;
            if (StaticInfo.IsGamePause)
            {
                return;
            }
            if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow && clickdown == 5)
            {
                StaticInfo.Player.GetComponent<CarControl>().CarVReturn();
                clickdown = 0;
                StaticInfo.Player.GetComponent<CarControl>().CarState = CarControl.Player_Car.Walk;
                return;
            }
        }


        // A jump needs Speed to be false, the car not Slow, Fly, Hurt or Death, and the game
        // unpaused. Otherwise Speed is cleared, which uses up that tap.
        if (StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly)//不是飞行状态时
        {
            if (!Speed && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Slow && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly
                && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Hurt
                && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Death && !StaticInfo.IsGamePause)
            {
                StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
            }
            else
            {
                Speed = false;
            }
        }
    }

    public void TouchEvent()
    {
        // Only Android touch input is read; on other platforms no taps or swipes reach the car.
        if (Application.platform == RuntimePlatform.Android)
        {
            foreach (Touch t in Input.touches)
            {
                // Input is handled only while exactly one finger is down, so the loop acts on that
                // single touch.
                if (Input.touchCount == 1)//(如果只有一个手指放置 
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)//执行一次 
                    {
                        ClickDown(t.position);//触发的事件有函数声明 
                        //记录手指点击的位置 
                        lastPos = t.position;
                    }
                    // ClickUp returns early while gliding, so lifting the finger after a swipe
                    // ends it through ClickDragEnd without a jump.
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        ClickUp(t.position);
                        ClickDragEnd(t.position);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        // Once the finger is more than 30 pixels from lastPos, the first such move
                        // starts a glide and every later move updates it.
                        if (Mathf.Abs(Vector3.Distance(lastPos, t.position)) > 30)//滑动事件 
                        {
                            if (!isGlide)
                            {
                                ClickDragBegin(t.position);
                            }

                            ClickDragMove(t.position);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// 点击屏幕的事件 
    /// </summary>
    /// <param name="t"></param>
    void ClickDown(Vector3 t)
    {
        // Each new touch clears isSpeedUp.
        isSpeedUp = false;
    }


    void ClickUp(Vector3 t)
    {
        if (isGlide)
        {
            return;
        }

        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow)
        {
            clickdown++;
            if (StaticInfo.IsGamePause)
            {
                return;
            }
            if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Slow && clickdown == 5)
            {
                StaticInfo.Player.GetComponent<CarControl>().CarVReturn();
                clickdown = 0;
                StaticInfo.Player.GetComponent<CarControl>().CarState = CarControl.Player_Car.Walk;
                return;
            }
        }

        // Lifts in three corners are ignored so taps on corner buttons don't make the car jump.
        // The corners are the right 10% below 30% of the height, the right 10% above 85%, and the
        // left 20% above 85%. Unity measures touch y from the bottom. At 1280x720, a lift at
        // (1200, 700) has x > 1152 and y > 612, so it returns.
        if (t.x > Screen.width * 0.9 && t.y < Screen.height * 0.3)
        {
            return;
        }
        if (t.x > Screen.width * 0.9 && t.y > Screen.height * 0.85)
        {
            return;
        }
        if (t.x < Screen.width * 0.2 && t.y > Screen.height * 0.85)
        {
            return;
        }

        if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Fly)
        {
            return;
        }

        if (StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly)//不是飞行状态时
        {
            if (!Speed && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Slow && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Fly
                && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Hurt
                && StaticInfo.Player.GetComponent<CarControl>().CarState != CarControl.Player_Car.Death && !StaticInfo.IsGamePause)
            {
                StaticInfo.Player.GetComponent<CarControl>().btn_Jump();
            }
            else
            {
                Speed = false;
            }
        }

        // Resets the swipe timer after a tap.
        fTime = 0;
    }
    void ClickDragEnd(Vector3 t)
    {
        if (isGlide)
        {
            if (isThruster)
            {
                if (StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Walk
                    || StaticInfo.Player.GetComponent<CarControl>().CarState == CarControl.Player_Car.Speed)
                {
                    // The speed-up needs the first bar value to be at least 1 and the car in Walk
                    // or Speed. In any other car state, Speed is cleared instead.
                    if (uibar.UIBar_Value1.Value >= 1f)
                    {
                        uibar.N2oAdd = false;
                        StaticInfo.Player.GetComponent<CarControl>().speedUP();
                        isSpeedUp = true;
                        Speed = false;
                    }
                }
                else
                {
                    Speed = false;
                }
            }

            // Swipe state is reset whether or not the speed-up fired.
            isThruster = false;
            fTime = 0;
            isGlide = false;
        }
    }
    void ClickDragBegin(Vector3 t)
    {
        isGlide = true;
        lastFingerPos = t;
    }
    void ClickDragMove(Vector3 t)
    {
        if (isGlide)
        {
            // Recomputed on every move, so a swipe that drifts back within 50 pixels of its start
            // clears the flag.
            isThruster = false;
            fTime += Time.deltaTime;
            // Example: a swipe starting at x=100 that reaches x=170 within 0.5 seconds sets
            // isThruster. Past 0.5 seconds the glide is dropped, and the next move beyond 30
            // pixels starts a new one from that point.
            if (fTime <= 0.5)
            {
                if (t.x - lastFingerPos.x > 50)
                {
                    isThruster = true;
                    return;
                }
                else if (lastFingerPos.x - t.x > 50)
                {
                    return;
                }
            }
            else
            {
                fTime = 0;
                isGlide = false;
                isThruster = false;
            }
        }
    }
    #endregion

    #region ExitGame

    public GameObject uiParent;

    /// <summary>
    /// 创建退出游戏的界面
    /// </summary>
    public void CreateExitGame()
    {
        // No dialog is created unless the game panel is active. The curExitGame check keeps it to
        // at most one at a time.
        if (!gamePanel.active)
        {
            return;
        }

        if (curExitGame == null)
        {
            curExitGame = (GameObject)Instantiate(exitGame);
            curExitGame.transform.position = uiParent.transform.position + new Vector3(0, 0, -5.0f);
            // The dialog's Animation component is removed, then the dialog is placed at the UI
            // root's position and parented to it.
            Destroy(curExitGame.animation);
            curExitGame.transform.position = uiParent.transform.position + new Vector3(0, 0, 0);
            curExitGame.transform.parent = uiParent.transform;
            // The Yes and No buttons are wired to this component in code, so the prefab needs
            // children named ExitYes and ExitNo.
            UIButton exitYes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
            exitYes.scriptWithMethodToInvoke = this;
            exitYes.methodToInvoke = "EZExitYes";
            UIButton exitNo = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
            exitNo.scriptWithMethodToInvoke = this;
            exitNo.methodToInvoke = "EZExitNo";

            // The game stays frozen while the dialog is open; EZExitNo sets the speed back to 1.
            Time.timeScale = 0.0f;
        }
    }

    /// <summary>
    /// 销毁退出游戏的界面
    /// </summary>
    public void DestroyExitGame()
    {
        if (curExitGame != null)
        {
            Destroy(curExitGame);
            curExitGame = null;
        }
    }

    /// <summary>
    /// 点击退出游戏弹出的面板的Ok按钮的事件处理
    /// </summary>
    public void EZExitYes()
    {
        // Same steps as EZPauseHome, except that CurrentRank is kept and no click sound plays.
        Time.timeScale = 1.0f;
        LoadingInit.loadType = 3;
        UISkip.curScene = 4;
        
        // The dialog is a child of uiParent, so hiding uiParent here hides it as well.
        ChangeLoading();
        StaticInfo.IsGamePause = true;

        if (CoverEvent.modelType != 2)
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (SelectMapInit.mapTypeId == 0)
                {
                    StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
                }
                else if (SelectMapInit.mapTypeId == 1)
                {
                    StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
                }
                else if (SelectMapInit.mapTypeId == 2)
                {
                    StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
                }

                TestTalkingData.MissionFailed(StaticTalkingData.levelName, "返回菜单");
            }
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    /// <summary>
    /// 点击退出游戏弹出的面板的Cancel按钮的事件处理
    /// </summary>
    public void EZExitNo()
    {
        // Destroying the dialog also clears curExitGame, so the back key can open a new one later.
        DestroyExitGame();
        Time.timeScale = 1.0f;
    }

    #endregion
}
