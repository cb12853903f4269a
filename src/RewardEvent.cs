/*
 * Runs a three-reel gem slot machine. A roll starts from the A key or from a left-then-right tilt
 * of the device, is paid for from the profile's coins, and FixedUpdate then watches it until all
 * three SlotMachineAni reels stop. The gem name read from each detection collider is checked
 * against RewardInit.gemsCount. If every reel's gem is in stock, clones fly into the colliders,
 * the counts drop and a treasure is created; otherwise a buy tip appears. Opening the treasure
 * either resets the machine for another roll or, during the guided reward, starts an in-app
 * purchase whose result is routed to EZJFDYes or EZJFDNo, while UI buttons call the EZ methods by
 * name.
 */
using UnityEngine;

public class RewardEvent : MonoBehaviour {
    public Camera rayCamera;
    public StoryLogic storyLogic;
    public JFDEffectShow JFDShow;
    public RewardInit init;
    /// <summary>
    /// The three reels. This component sets isBeginRoll to true to start a reel and reads it back
    /// as false to learn the reel has stopped; isSureId is the index of the landed gem in that
    /// reel's own moveGems.
    /// </summary>
    public SlotMachineAni slotMachineAni1, slotMachineAni2, slotMachineAni3;

    /// <summary>
    /// Detection colliders for reels 1 to 3. TakeInReward reads their object names to learn which
    /// gem each reel landed on, and their positions are the targets the gem clones fly to.
    /// </summary>
    public GameObject changeNameCollide1, changeNameCollide2, changeNameCollide3;

    //移动的宝石
    public GameObject[] moveGems;
    //是否开始检测抽奖结果
    private bool isDetectionReward = false;
    //是否刷新宝石移动
    public bool isGemMove = false;
    //抽中宝石后的校准向量
    private Vector3 gem1NormalizePos = Vector3.zero,gem2NormalizePos = Vector3.zero,gem3NormalizePos = Vector3.zero;
    //三个碰撞体检测到宝石编号
    private int detectionGem1Id,detectionGem2Id,detectionGem3Id;
    //分别记录三个检测提示
    private bool isGem1Sure = false, isGem2Sure = false, isGem3Sure = false;
    //分别记录移动的宝石
    private GameObject tempGem1, tempGem2, tempGem3;
    //是否开始准备创建宝箱了
    private bool isCreateTreasure = false;
    //背景音乐控制物体
    private GameObject acObj = null;
    //背景音乐控制脚本
    public AudioControlUI ac;
   //檫除声音间隔
    private float rollSoundTime = 0.0f;
    //加速度计时值
    private float accelerationTime = 0.0f;
    //是否开始计算加速度时间
    private bool isKeepTime = false;

    //是否确认购买
    private bool isSureBuy = false;
    /// <summary>
    /// The purchase prompt built by CreateJFDTip; EZJFDYes and EZJFDNo destroy it and set it back
    /// to null.
    /// </summary>
    private GameObject curJFDTip = null;

    //是否退出游戏面板
    public GameObject exitGame;
    /// <summary>
    /// The open exit dialog, or null; CreateExitGame uses the null check so it never builds a
    /// second one.
    /// </summary>
    private GameObject curExitGame = null;
	// Use this for initialization
	void Start () {
        // Reuses the audio controller if an object with this name already exists, for example one
        // kept alive from an earlier scene.
        acObj = GameObject.Find("AudioControlUI");
        if (acObj == null)
        {
            // The rename matters because Instantiate appends a clone suffix; without the exact
            // name, the Find above would miss this object next time and a second controller would
            // be created.
            acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
            acObj.name = "AudioControlUI";
            acObj.transform.position = new Vector3(0, 0, -10);
            //这里就是告诉引擎这个音乐物体不需要销毁
            DontDestroyOnLoad(acObj);
        }
        ac = acObj.GetComponent<AudioControlUI>();
        ac.Init("BMG2");
        ac.Play("BMG2");

	}
	
	// Update is called once per frame
	void Update () {
        // Keyboard shortcut for a roll. rollSoundTime starts at 0.5 so the first reel tick plays
        // on the next FixedUpdate rather than half a second later.
        if (Input.GetKeyDown(KeyCode.A))
        {
            BeginSlotMachineRoll();
            rollSoundTime = 0.5f;
        }
        // B goes straight to the declined-purchase path.
        if (Input.GetKeyDown(KeyCode.B))
        {
            EZJFDNo();
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // While a guide tip is on screen the back key is ignored.
                if (init.curGuideTip != null)
                {
                    return;
                }
                EZReturn();
            }
        }
	}
    void FixedUpdate()
    {
        // A roll can also be triggered by a shake. The x tilt must first pass -0.7, which opens a
        // 0.5 s window, and x reaching 0.1 or more inside that window rolls. For example, x = -0.8
        // followed two steps later by x = +0.3 rolls, while a return after more than 0.5 s only
        // resets the timer.
        Vector3 accelerationVec = Input.acceleration;
        if (accelerationVec.x < -0.7f)
        {
            isKeepTime = true;
        }
        if (isKeepTime)
        {
            // Time.deltaTime read inside FixedUpdate is the fixed step, so the window is counted
            // in fixed steps.
            accelerationTime += Time.deltaTime;
            if (accelerationVec.x >= 0.1f)
            {
                // Once a roll has started, later calls in the same window do nothing, because
                // BeginSlotMachineRoll refuses while isDetectionReward is set.
                BeginSlotMachineRoll();
                rollSoundTime = 0.5f;
            }
            if (accelerationTime > 0.5f)
            {
                accelerationTime = 0;
                isKeepTime = false;
            }
        }



        if (isDetectionReward)
        {
            // While reel 3 spins, a tick sound plays each time 0.5 s of time has accumulated.
            if (slotMachineAni3.isBeginRoll)
            {
                rollSoundTime += Time.deltaTime;
                if (rollSoundTime >= 0.5f)
                {
                    ac.GetSource("Eff3").PlayOneShot(init.audioClips[0]);
                    rollSoundTime = 0;
                }
            }
            // Runs once all reels have stopped and before any clones fly. Each reel's gem is
            // checked by taking one from RewardInit.gemsCount, so reels showing the same gem
            // compete for the same stock. Example: if reels 1 and 2 both show gem 2 and one is in
            // stock, reel 1 takes the count to 0 and reel 2 then fails.
            if (!slotMachineAni1.isBeginRoll && !slotMachineAni2.isBeginRoll && !slotMachineAni3.isBeginRoll && !isGemMove)
            {

                //1的检测宝石
                detectionGem1Id = TakeInReward(changeNameCollide1);
                // Out of stock: a reel's landed gem and the matching entry of moveGems play
                // RewardGem, detection ends and a buy tip appears.
                if (RewardInit.gemsCount[detectionGem1Id] > 0)
                {
                    isGem1Sure = true;
                    RewardInit.gemsCount[detectionGem1Id]--;
                }
                else
                {
                    slotMachineAni2.moveGems[slotMachineAni2.isSureId].animation.Play("RewardGem");
                    moveGems[detectionGem1Id].animation.Play("RewardGem");
                    isGem1Sure = false;

                    isDetectionReward = false;
                    // By now BeginSlotMachineRoll has already advanced curRewardCount, so the tip
                    // quotes the price of the next roll.
                    init.CreateBuyTip(RewardInit.rewardUseMoney[RewardInit.curRewardCount], false);
                    init.ResetRewardFont();
                }
                //2的检测宝石
                detectionGem2Id = TakeInReward(changeNameCollide2);
                if (RewardInit.gemsCount[detectionGem2Id] > 0)
                {
                    isGem2Sure = true;
                    RewardInit.gemsCount[detectionGem2Id]--;
                }
                else
                {
                    slotMachineAni1.moveGems[slotMachineAni1.isSureId].animation.Play("RewardGem");
                    moveGems[detectionGem2Id].animation.Play("RewardGem");
                    isGem2Sure = false;

                    isDetectionReward = false;
                    init.CreateBuyTip(RewardInit.rewardUseMoney[RewardInit.curRewardCount], false);
                    init.ResetRewardFont();
                }
                //3的检测宝石
                detectionGem3Id = TakeInReward(changeNameCollide3);
                if (RewardInit.gemsCount[detectionGem3Id] > 0)
                {
                    isGem3Sure = true;
                    RewardInit.gemsCount[detectionGem3Id]--;
                }
                else
                {
                    slotMachineAni3.moveGems[slotMachineAni3.isSureId].animation.Play("RewardGem");
                    moveGems[detectionGem3Id].animation.Play("RewardGem");
                    isGem3Sure = false;

                    isDetectionReward = false;
                    init.CreateBuyTip(RewardInit.rewardUseMoney[RewardInit.curRewardCount], false);
                    init.ResetRewardFont();
                }
                //复原
                if (isGem1Sure == true)
                {
                    RewardInit.gemsCount[detectionGem1Id]++;
                }
                if (isGem2Sure == true)
                {
                    RewardInit.gemsCount[detectionGem2Id]++;
                }
                if (isGem3Sure == true)
                {
                    RewardInit.gemsCount[detectionGem3Id]++;
                }
            }
            //检测完毕，无需检测的情况下，复原
            if (!isDetectionReward)
            {
                if (tempGem1 != null)
                {
                    Destroy(tempGem1);
                }
                if (tempGem2 != null)
                {
                    Destroy(tempGem2);
                }
                if (tempGem3 != null)
                {
                    Destroy(tempGem3);
                }
                isGem1Sure = false;
                isGem2Sure = false;
                isGem3Sure = false;
                isGemMove = false;
            }
            // All three gems are in stock: clone each landed gem from moveGems at its own position
            // under init.parent, then take the stock for real and refresh the counters. Setting
            // isGemMove keeps this block from running again on later steps.
            if (isGem1Sure && isGem2Sure && isGem3Sure && !isGemMove)
            {
                //克隆宝石1
                tempGem1 = (GameObject)Instantiate(moveGems[detectionGem1Id]);
                tempGem1.transform.position = moveGems[detectionGem1Id].transform.position;
                tempGem1.transform.parent = init.parent.transform;
                //克隆宝石2
                tempGem2 = (GameObject)Instantiate(moveGems[detectionGem2Id]);
                tempGem2.transform.parent = init.parent.transform;
                tempGem2.transform.position = moveGems[detectionGem2Id].transform.position;
                //克隆宝石3
                tempGem3 = (GameObject)Instantiate(moveGems[detectionGem3Id]);
                tempGem3.transform.position = moveGems[detectionGem3Id].transform.position;
                tempGem3.transform.parent = init.parent.transform;

                //宝石数量减少
                RewardInit.gemsCount[detectionGem1Id]--;
                RewardInit.gemsCount[detectionGem2Id]--;
                RewardInit.gemsCount[detectionGem3Id]--;
                init.UpdateGemNum();
                init.SetGemCount();
                //保存属性
                gem1NormalizePos = tempGem1.transform.position - changeNameCollide1.transform.position;
                gem2NormalizePos = tempGem2.transform.position - changeNameCollide2.transform.position;
                gem3NormalizePos = tempGem3.transform.position - changeNameCollide3.transform.position;
                isGemMove = true;
                //播放声音
                ac.GetSource("Eff2").PlayOneShot(init.audioClips[1]);
            }

            // On each fixed step, every remaining clone moves 0.5 units along its reversed offset
            // (Translate's default local space). A clone is destroyed once it is within 1.5 units
            // of its collider. Example: a clone 6 units away gets inside that range after 10
            // steps.
            if (isGemMove)
            {
                if (tempGem1 != null)
                {
                    tempGem1.transform.Translate(gem1NormalizePos.normalized * -0.5f);
                    if (Vector3.Distance(tempGem1.transform.position, changeNameCollide1.transform.position) < 1.5f
                        && Vector3.Distance(tempGem1.transform.position, changeNameCollide1.transform.position) > -1.5f)
                    {
                        Destroy(tempGem1);
                    }
                }
                
                if (tempGem2 != null)
                {
                    tempGem2.transform.Translate(gem2NormalizePos.normalized * -0.5f);
                    if (Vector3.Distance(tempGem2.transform.position, changeNameCollide2.transform.position) < 1.5f
                        && Vector3.Distance(tempGem2.transform.position, changeNameCollide2.transform.position) > -1.5f)
                    {
                        Destroy(tempGem2);
                    }
                }
                if (tempGem3 != null)
                {
                    tempGem3.transform.Translate(gem3NormalizePos.normalized * -0.5f);
                    if (Vector3.Distance(tempGem3.transform.position, changeNameCollide3.transform.position) < 1.5f
                        && Vector3.Distance(tempGem3.transform.position, changeNameCollide3.transform.position) > -1.5f)
                    {
                        Destroy(tempGem3);
                    }
                }
                // When every clone is gone, the treasure is created once; isCreateTreasure blocks
                // repeats until EZTreasureOpen clears it.
                if (tempGem1 == null && tempGem2 == null && tempGem3 == null && !isCreateTreasure)
                {
                    ac.GetSource("Eff2").PlayOneShot(init.audioClips[2]);
                    init.CreateTreasure(this);
                    isCreateTreasure = true;
                }
            }
        }
    }

    /// <summary>
    /// A profile that has not bought the game cannot leave this way. With no profile, or after
    /// buying, the active prefab is replaced by the car garage prefab.
    /// </summary>
    void EZReturn()
    {
        if (StaticInfo.Profile != null)
        {
            if (!StaticInfo.Profile.isBuyGame)
            {
                return;
            }
        }
        Resources.UnloadUnusedAssets();
        // LeavePrefabs holds the active UI prefab. Destroying curPrefabs, instantiating the new
        // one and storing it back keeps a single screen alive; EZJFDNo and EZBuyTipYes follow the
        // same pattern.
        LeavePrefabs leavePre = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(leavePre.curPrefabs);
        GameObject curCarGaragePre = (GameObject)Instantiate(leavePre.carGaragePrefabs);
        curCarGaragePre.name = "CarGaragePrefabs";
        leavePre.curPrefabs = curCarGaragePre;
        leavePre.UIFixer(curCarGaragePre);
        //声效
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
    /// <summary>
    /// Opens the treasure chest. In the guided reward, only curRewardCount 1 (the first roll after
    /// BeginSlotMachineRoll's increment) opens it and also shows the purchase background; other
    /// guided rolls only play the sound. Outside the guide, or with no profile, a reward tip is
    /// shown before opening.
    /// </summary>
    void EZTreasure()
    {
        if (StaticInfo.Profile != null)
        {
            if (StaticInfo.isGuideReward)
            {
                if (RewardInit.curRewardCount == 1)
                {
                    init.DestroyTreasure();
                    init.CreateOpenTreasure(this);
                    JFDShow.CreateJFDBG1();
                }
            }
            else
            {
                init.RewardTip();
                init.DestroyTreasure();
                init.CreateOpenTreasure(this);
            }
        }
        else
        {
            init.RewardTip();
            init.DestroyTreasure();
            init.CreateOpenTreasure(this);
        }
        ac.GetSource("Eff1").PlayOneShot(init.audioClips[3]);
    }
    /// <summary>
    /// Purchase callback: success goes through EZJFDYes, fail or cancel goes through EZJFDNo, and
    /// any other result leaves the screen as it is.
    /// </summary>
    private void BuyComplete(PurchaseAgent.PurchaseResult pr, string key)
    {
        if (pr == PurchaseAgent.PurchaseResult.SUCCESS)
        {
            EZJFDYes();
        }
        else if (pr == PurchaseAgent.PurchaseResult.FAIL
            || pr == PurchaseAgent.PurchaseResult.CANCEL)
        {
            EZJFDNo();
        }
    }
    /// <summary>
    /// Closes the opened chest. In guide mode on the first roll it starts the purchase instead and
    /// marks the pause menu as in the purchase flow. It then returns early, leaving
    /// isDetectionReward and isCreateTreasure as they are, so BeginSlotMachineRoll keeps refusing
    /// until the result arrives.
    /// </summary>
    void EZTreasureOpen()
    {
        if (StaticInfo.Profile != null
            && StaticInfo.isGuideReward)
        {
            if (RewardInit.curRewardCount == 1)
            {
                PurchaseAgent.Purchase("com.example.game.iap01", BuyComplete);
                
                PauseMenu pauseMenu = GameObject.Find("GuiCamera").GetComponent<PauseMenu>();
                pauseMenu.isInJFD = true;
                isGem1Sure = false;
                isGem2Sure = false;
                isGem3Sure = false;
                return;
            }
        }
        // Normal path: clears every flag the roll set so BeginSlotMachineRoll accepts the next
        // roll, then restores the reward text and removes the open chest.
        isCreateTreasure = false;
        isGem1Sure = false;
        isGem2Sure = false;
        isGem3Sure = false;
        isGemMove = false;
        isDetectionReward = false;
        init.ResetRewardFont();
        init.DestroyOpenTreasure();
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
    /// <summary>
    /// Builds the purchase prompt from a Resources prefab. The text and its size depend on the
    /// language flag, the price label is emptied, and the Yes and No buttons are wired by method
    /// name to EZJFDBuy and EZJFDNo on this component.
    /// </summary>
    public void CreateJFDTip()
    {
        curJFDTip = (GameObject)(Instantiate(Resources.Load("UI/SelectPlayer/Select_BuyTip")));
        curJFDTip.transform.position = new Vector3(0, 0, -15);
        GameObject jfdTip = curJFDTip.transform.GetChild(0).gameObject;

        SpriteText curText = jfdTip.transform.FindChild("Select_BuyLanguageGuide").GetComponent<SpriteText>();
        if (StaticInfo.isEnglishEdition)
        {
            curText.maxWidth = 26;
            curText.SetCharacterSize(1.5f);
            curText.Text = "Well done, but this is just the starter！OVER 20 sorts of disaster are in the corner, are you ready to fight？";
        }
        else
        {
            curText.Text = "不错！不过这只是开始！ 20多种各式天灾机关在等着您的挑战!你敢接受挑战吗？";
        }
        SpriteText curRMBText = jfdTip.transform.FindChild("Select_BuyLanguage").GetComponent<SpriteText>();
        curRMBText.Text = string.Empty;
        UIButton buyTipYes = jfdTip.transform.FindChild("Select_Yes").GetComponent<UIButton>();
        buyTipYes.scriptWithMethodToInvoke = this;
        buyTipYes.methodToInvoke = "EZJFDBuy";
        UIButton buyTipNo = jfdTip.transform.FindChild("Select_No").GetComponent<UIButton>();
        buyTipNo.scriptWithMethodToInvoke = this;
        buyTipNo.methodToInvoke = "EZJFDNo";
    }
    /// <summary>
    /// Yes-button target; buys the same product as the guided purchase, with the result routed
    /// through BuyComplete.
    /// </summary>
    private void EZJFDBuy()
    {
        PurchaseAgent.Purchase("com.example.game.iap01", BuyComplete);
    }
    /// <summary>
    /// Purchase succeeded. With a profile, it records analytics events, grants 10000 coins and 5
    /// rocket ejectors, selects car 1, unlocks level [0,2], resets the daily roll count, marks the
    /// game bought and saves. In every case the prompt and chests are then removed and story 3
    /// starts with the slot camera hidden.
    /// </summary>
    void EZJFDYes()
    {
        if (StaticInfo.Profile != null)
        {
            TestTalkingData.MissionCompleted("摇动激活游戏");

            TestTalkingData.OnChargeRequest("001", "激活游戏", 1, 1);
            TestTalkingData.OnChargeSuccess("001");

            StaticInfo.Profile.Coins += 10000;
            StaticInfo.Profile.RocketEjectorCount = 5;
            StaticInfo.Profile.curPlayerId = 1;
            SelectPlayerInit.curPlayerCar = 1;
            SelectPlayerInit.curSelectStrengthenCar = 1;
            SelectLevelInit.lastPlayerId = 1;
            SelectLevelInit.levelLock[0, 2] = false;
            StaticInfo.Profile.LevelLock = SelectLevelInit.levelLock;
            RewardInit.curRewardCount = 0;
            StaticInfo.Profile.EveryDayRewardCount = 0;
            StaticInfo.Profile.isGudie3 = false;
            StaticInfo.Profile.isBuyGame = true;
            FileOperation.SaveProfile();
        }
        Destroy(curJFDTip);
        curJFDTip = null;
        init.DestroyOpenTreasure();
        init.DestroyTreasure();
        StaticInfo.isGuideReward = false;

        storyLogic.CreateStory3();
        init.LHJCamera.SetActiveRecursively(false);
    }
    /// <summary>
    /// Purchase declined or failed. It logs the failed mission, resets the roll count and car
    /// selection, unlocks level [0,2] and marks the game bought as EZJFDYes does, but grants no
    /// coins or ejectors. It then saves, replaces the active prefab with the cover prefab and stops
    /// all audio.
    /// </summary>
    void EZJFDNo()
    {
        TestTalkingData.MissionFailed("摇动激活游戏","他不给钱玩游戏");
        RewardInit.curRewardCount = 0;
        StaticInfo.Profile.EveryDayRewardCount = 0;
        StaticInfo.isGuideReward = false;
        StaticInfo.Profile.curPlayerId = 1;
        SelectPlayerInit.curPlayerCar = 1;
        SelectPlayerInit.curSelectStrengthenCar = 1;
        SelectLevelInit.lastPlayerId = 1;
        SelectLevelInit.levelLock[0, 2] = false;
        StaticInfo.Profile.LevelLock = SelectLevelInit.levelLock;
        RewardInit.curRewardCount = 0;
        StaticInfo.Profile.EveryDayRewardCount = 0;
        StaticInfo.Profile.isBuyGame = true;
        FileOperation.SaveProfile();

        LeavePrefabs leavePre = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(leavePre.curPrefabs);
        GameObject curCoverPre = (GameObject)Instantiate(leavePre.coverPrefabs);
        curCoverPre.name = "CoverPrefabs";
        leavePre.curPrefabs = curCoverPre;
        leavePre.UIFixer(curCoverPre);
        ac.StopAll();
        Destroy(curJFDTip);
        curJFDTip = null;
        init.DestroyOpenTreasure();
        init.DestroyTreasure();
    }
    /// <summary>
    /// With a profile, restores the guided reward's starting values: six of each stone, roll count
    /// 0, guide off and game not bought, then saves.
    /// </summary>
    private void ResetGuideValue()
    {
        if (StaticInfo.Profile != null)
        {
            RewardInit.curRewardCount = 0;
            StaticInfo.Profile.EveryDayRewardCount = RewardInit.curRewardCount;
            StaticInfo.Profile.BlackStone = 6;
            StaticInfo.Profile.BlueStone = 6;
            StaticInfo.Profile.RedStone = 6;
            StaticInfo.Profile.YellowStone = 6;
            StaticInfo.Profile.GreenStone = 6;
            StaticInfo.Profile.PurpleStone = 6;
            StaticInfo.isGuideReward = false;
            StaticInfo.Profile.isBuyGame = false;
            FileOperation.SaveProfile();
        }
    }
    /// <summary>
    /// 检测触摸函数
    /// </summary>
    void TouchEvent()
    {
        // Android only: for each touch, the phase of the first touch decides which Click handlers
        // receive that touch's position.
        if (Application.platform == RuntimePlatform.Android)
        {
            for (int i = 0; i < Input.touches.Length; i++)
            {
                if (Input.touchCount >= 1)
                {
                    if (Input.GetTouch(0).phase == TouchPhase.Began)
                    {
                        ClickDown(Input.touches[i].position);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        ClickUp(Input.touches[i].position);
                        ClickEndMove(Input.touches[i].position);
                    }
                    if (Input.GetTouch(0).phase == TouchPhase.Moved)
                    {
                        ClickBeginMove(Input.touches[i].position);
                        ClickMoved(Input.touches[i].position);
                    }
                }
            }
        }
    }
    void ClickDown(Vector3 pos)
    {

    }
    void ClickUp(Vector3 pos)
    {

    }
    void ClickBeginMove(Vector3 pos)
    {

    }
    void ClickEndMove(Vector3 pos)
    {

    }
    void ClickMoved(Vector3 pos)
    {

    }
    //点击宝石
    int ClickInGem(GameObject gem)
    {
        // Maps gem object names to indexes 0 to 5 in the order green, red, blue, gray, purple,
        // yellow; any other name gives -1.
        if (gem.name.Equals("Reward_Green"))
        {
            return 0;
        }
        else if (gem.name.Equals("Reward_Red"))
        {
            return 1;
        }
        else if (gem.name.Equals("Reward_Blue"))
        {
            return 2;
        }
        else if (gem.name.Equals("Reward_Gray"))
        {
            return 3;
        }
        else if (gem.name.Equals("Reward_Purple"))
        {
            return 4;
        }
        else if (gem.name.Equals("Reward_Yellow"))
        {
            return 5;
        }
        else
        {
            return -1;
        }
    }
    int TakeInReward(GameObject gem)
    {
        // Uses the same 0 to 5 order as ClickInGem, but for detection collider names. FixedUpdate
        // uses the result directly as an index into RewardInit.gemsCount and moveGems, so both
        // arrays follow this order.
        if (gem.name.Equals("Detection_Reward_Green"))
        {
            return 0;
        }
        else if (gem.name.Equals("Detection_Reward_Red"))
        {
            return 1;
        }
        else if (gem.name.Equals("Detection_Reward_Blue"))
        {
            return 2;
        }
        else if (gem.name.Equals("Detection_Reward_Gray"))
        {
            return 3;
        }
        else if (gem.name.Equals("Detection_Reward_Purple"))
        {
            return 4;
        }
        else if (gem.name.Equals("Detection_Reward_Yellow"))
        {
            return 5;
        }
        else
        {
            return -1;
        }
    }
    //选中检测宝石
    bool ClickInDetectionGem(GameObject obj)
    {
        if (obj.tag.Equals("ChangeName"))
        {
            return true;
        }
        return false;
    }
    //开始抽奖
    private void BeginSlotMachineRoll()
    {
        // Starts only when every reel is idle and no earlier result is still being checked, so a
        // roll cannot overlap the previous one.
        if(!slotMachineAni1.isBeginRoll && !slotMachineAni2.isBeginRoll && !slotMachineAni3.isBeginRoll && !isDetectionReward)
        {
            init.DestroyGuide();
            isGem1Sure = false;
            isGem2Sure = false;
            isGem3Sure = false;
            isGemMove = false;

            //读取金币判定
            if (StaticInfo.Profile != null)
            {
                // The price is rewardUseMoney at the current roll count. After paying, the count
                // advances but is clamped to the last index, so once the table runs out every
                // later roll costs the last price. Example: with a 3-entry table at count 2, entry
                // 2 is charged, the count becomes 3 and is clamped back to 2.
                if (StaticInfo.Profile.Coins >= RewardInit.rewardUseMoney[RewardInit.curRewardCount])
                {
                    StaticInfo.Profile.Coins -= RewardInit.rewardUseMoney[RewardInit.curRewardCount];
                    RewardInit.curRewardCount++;
                    if (RewardInit.curRewardCount >= RewardInit.rewardUseMoney.Length)
                    {
                        RewardInit.curRewardCount = RewardInit.rewardUseMoney.Length - 1;
                    }
                    //天赏统计自定义事件
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        // The analytics roll counter lives in PlayerPrefs: it is read,
                        // incremented, reported and written back.
                        StaticTalkingData.EverydayRewardCount = PlayerPrefs.GetInt("EverydayRewardCount");
                        StaticTalkingData.EverydayRewardCount++;
                        TestTalkingData.OnEvent("count", StaticTalkingData.EverydayRewardCount, "每天抽奖次数");
                        PlayerPrefs.SetInt("EverydayRewardCount", StaticTalkingData.EverydayRewardCount);

                        if (!StaticInfo.Profile.isBuyGame)
                        {
                            TestTalkingData.MissionBegin("摇动激活游戏");
                        }
                    }
                    
                    // Keeps the profile's count in step with RewardInit.curRewardCount before
                    // saving.
                    StaticInfo.Profile.EveryDayRewardCount = RewardInit.curRewardCount;
                    FileOperation.SaveProfile();
                }
                else
                {
                    // Not enough coins: shows a buy tip with the price and stops before any reel
                    // moves. With no profile the check is skipped entirely and the roll is free.
                    init.CreateBuyTip(RewardInit.rewardUseMoney[RewardInit.curRewardCount], true);
                    init.DestroyGuide();
                    return;
                }
            }
            // Starts all reels, then clears the highlight left by the last result: every moveGems
            // entry and each reel's landed gem is set to white and has its RewardGem animation
            // stopped. isDetectionReward is set last, and FixedUpdate then starts watching for the
            // stop.
            slotMachineAni1.isBeginRoll = true;
            slotMachineAni2.isBeginRoll = true;
            slotMachineAni3.isBeginRoll = true;
            for (int i = 0; i < moveGems.Length; i++)
            {
                moveGems[i].animation.Stop("RewardGem");
                moveGems[i].renderer.material.color = new Color(1, 1, 1, 1);
            }
            slotMachineAni1.moveGems[slotMachineAni1.isSureId].renderer.material.color = new Color(1, 1, 1, 1);
            slotMachineAni2.moveGems[slotMachineAni2.isSureId].renderer.material.color = new Color(1, 1, 1, 1);
            slotMachineAni3.moveGems[slotMachineAni3.isSureId].renderer.material.color = new Color(1, 1, 1, 1);
            slotMachineAni1.moveGems[slotMachineAni1.isSureId].animation.Stop("RewardGem");
            slotMachineAni2.moveGems[slotMachineAni2.isSureId].animation.Stop("RewardGem");
            slotMachineAni3.moveGems[slotMachineAni3.isSureId].animation.Stop("RewardGem");
            isDetectionReward = true;
        }

    }

    //文本框弹出
    private void EZGuideTip()
    {
        init.DestroyGuide();
    }
    //金币不足提示yes
    private void EZBuyTipYes()
    {
       // Low-coin Yes: records CarGarage as the scene to return to, replaces the active prefab
       // with the RMB prefab, then closes the tip through EZBuyTipNo.
       UISkip.lastScene = "CarGarage";
        LeavePrefabs leavePre = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(leavePre.curPrefabs);
        GameObject RMBPre = (GameObject)Instantiate(leavePre.RMBPrefabs);
        RMBPre.name = "RMBPrefabs";
        leavePre.curPrefabs = RMBPre;
        leavePre.UIFixer(RMBPre);
        EZBuyTipNo();
    }
    //金币不足提示no
    private void EZBuyTipNo()
    {
        init.DestroyBuyTip();
    }
    public void CreateExitGame()
    {
        // No exit dialog while a roll result is pending. At most one dialog exists; its buttons
        // are wired by name, and the slot camera is hidden behind it.
        if (isDetectionReward)
        {
            return;
        }
        if (curExitGame == null)
        {
            curExitGame = (GameObject)(Instantiate(exitGame));
            curExitGame.transform.position = new Vector3(0, 0, -10);
            UIButton exitYes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
            exitYes.scriptWithMethodToInvoke = this;
            exitYes.methodToInvoke = "EZExitYes";
            UIButton exitNo = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
            exitNo.scriptWithMethodToInvoke = this;
            exitNo.methodToInvoke = "EZExitNo";
            init.LHJCamera.SetActiveRecursively(false);
        }
    }

    public void DestroyExitGame()
    {
        if (curExitGame != null)
        {
            Destroy(curExitGame);
            curExitGame = null;
        }
    }
    public void EZExitYes()
    {
        // The audio object was kept with DontDestroyOnLoad, so it has to be destroyed explicitly
        // when going to the Cover scene.
        Application.LoadLevel("Cover");
        Destroy(acObj);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
    public void EZExitNo()
    {
        // Closes the dialog and shows again the slot camera that CreateExitGame hid.
        DestroyExitGame();
        init.LHJCamera.SetActiveRecursively(true);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
}
