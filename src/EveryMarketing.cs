/*
 * Shows a timed pop-up offering one of three purchases and routes its buttons. UpdateMarketingTip,
 * driven each physics step from EveryTimeTip, turns elapsed time into a pending request and builds
 * the pop-up while none exists; pressing B builds one at once. The buttons call EZMarketingYes or
 * EZMarketingNo by method name. Yes replaces the current screen in LeavePrefabs with the recharge
 * screen, and both answers destroy the pop-up and clear the request.
 */
using UnityEngine;

public class EveryMarketing : MonoBehaviour
{
    public GameObject parent;
    public GameObject marketingTip;
    private GameObject curMarketingTip;

    /// <summary>
    /// Indexed by everyMarketId, so there must be one label per offer, three in all.
    /// </summary>
    private string[] buyTip = { "极速飞行", "甄选白富美", "尊贵礼包" };
    private string[] buyTipEN = { "Rocket", "Bai Fu Mei", "VIP" };

    public GameObject star;

    private GameObject acObj;
    private AudioControlUI ac;

    /// <summary>
    /// Offer index 0 to 2, chosen when the pop-up is built and read again by EZMarketingYes after
    /// the click.
    /// </summary>
    public static int everyMarketId;

    public bool isCreateMarketing;

    public static int multiply = 1;
    public static float tipTime = 0.11f;

    void Start()
    {
        //启用英文
        if (StaticInfo.isEnglishEdition)
        {
            buyTip = buyTipEN;
        }
    }
    public void Init(AudioControlUI acui)
    {
        ac = acui;
    }
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.B))
        {
            CreateMarketingTip();
        }
    }
    public void UpdateMarketingTip()
    {
        // Time.time / 60 gives minutes, and the check passes in the last 0.03 minutes of each
        // tipTime*multiply period. The first window is 0.11, so it passes from 0.08 minutes (about
        // 4.8 s). After that, tipTime is 8 and multiply 2, so the next window opens at 15.97 of a
        // 16-minute period, then at 23.97 of 24. Raising multiply at once makes the check fail for
        // the rest of the current window, so each window fires once.
        if (Time.time / 60.0f % (tipTime * multiply) >= (tipTime * multiply - 0.03f))
        {
            // The 0.11 start value appears only before the first offer, so this switches the
            // schedule to 8-minute spacing afterwards.
            if (tipTime == 0.11f)
            {
                tipTime = 8;
            }
            multiply++;

            if (!isCreateMarketing)
            {
                isCreateMarketing = true;
            }
        }
        // The request stays set until an answer clears it, but the curMarketingTip check stops a
        // second copy from being made.
        if (isCreateMarketing)
        {
            CreateMarketingTip();
        }
    }
    /// <summary>
    /// Does nothing while a pop-up exists, so repeated calls from the update loop or the B key make
    /// at most one.
    /// </summary>
    private void CreateMarketingTip()
    {
        if (curMarketingTip == null)
        {
                    // Integer Random.Range excludes the upper bound, so 3 gives all three offers.
                    everyMarketId = Random.Range(0, 3);

                    curMarketingTip = (GameObject)GameObject.Instantiate(marketingTip);
                    curMarketingTip.transform.parent = parent.transform;

                    Transform markFrame = curMarketingTip.transform.FindChild("MarketingFrame");

                    //创建星星显示
                    GameObject createObj = markFrame.FindChild("MarketingStar").gameObject;
                    // Each offer keeps its own picture, hides the other two and clones the star
                    // template 3, 4 or 5 times, 3 units apart and centred on the pop-up's x. Offer
                    // 0 puts stars at -3, 0 and 3, offer 1 from -4.5 to 4.5, and offer 2 from -6
                    // to 6, all 3.4 below and at z offset -3.
                    if (everyMarketId == 0)
                    {
                        markFrame.FindChild("MarketingPhoto2").gameObject.SetActiveRecursively(false);
                        markFrame.FindChild("MarketingPhoto3").gameObject.SetActiveRecursively(false);

                        for (int i = 0; i < 3; i++)
                        {
                            GameObject tempObj = (GameObject)GameObject.Instantiate(createObj);
                            tempObj.transform.position = curMarketingTip.transform.position + new Vector3(-3.0f + i * 3, -3.4f, -3);
                            tempObj.transform.parent = markFrame.transform;
                        }
                    }
                    else if (everyMarketId == 1)
                    {
                        markFrame.FindChild("MarketingPhoto1").gameObject.SetActiveRecursively(false);
                        markFrame.FindChild("MarketingPhoto3").gameObject.SetActiveRecursively(false);

                        for (int i = 0; i < 4; i++)
                        {
                            GameObject tempObj = (GameObject)GameObject.Instantiate(createObj);
                            tempObj.transform.position = curMarketingTip.transform.position + new Vector3(-4.5f + i * 3, -3.4f, -3);
                            tempObj.transform.parent = markFrame.transform;
                        }
                    }
                    else if (everyMarketId == 2)
                    {
                        markFrame.FindChild("MarketingPhoto1").gameObject.SetActiveRecursively(false);
                        markFrame.FindChild("MarketingPhoto2").gameObject.SetActiveRecursively(false);

                        for (int i = 0; i < 5; i++)
                        {
                            GameObject tempObj = (GameObject)GameObject.Instantiate(createObj);
                            tempObj.transform.position = curMarketingTip.transform.position + new Vector3(-6.0f + i * 3, -3.4f, -3);
                            tempObj.transform.parent = markFrame.transform;
                        }
                    }
                    // The template is removed once copied, so only the placed stars remain.
                    Destroy(createObj);
                    createObj = null;

                    // The pop-up's own button and the MarketingExit child call EZMarketingNo,
                    // while the child named MarketingNo calls EZMarketingYes. The methods are
                    // found by string, so renaming them breaks the buttons.
                    UIButton btnItem = curMarketingTip.GetComponent<UIButton>();
                    btnItem.scriptWithMethodToInvoke = this;
                    btnItem.methodToInvoke = "EZMarketingNo";
    

                    UIButton yesBtn = markFrame.transform.FindChild("MarketingNo").GetComponent<UIButton>();
                    yesBtn.scriptWithMethodToInvoke = this;
                    yesBtn.methodToInvoke = "EZMarketingYes";

                    UIButton exitBtn = markFrame.transform.FindChild("MarketingExit").GetComponent<UIButton>();
                    exitBtn.scriptWithMethodToInvoke = this;
                    exitBtn.methodToInvoke = "EZMarketingNo";

                    GameObject animObj = curMarketingTip.transform.GetChild(0).gameObject;

                    SpriteText textSprite = animObj.transform.FindChild("MarketingFont").GetComponent<SpriteText>();
                    textSprite.Text = buyTip[everyMarketId];

                    //获取的是AudioControl的脚本
                    if (acObj == null)
                    {
                        acObj = GameObject.Find("AudioControlUI");
                        // Entered straight from the results, the scene has no sound object yet.
                        if (acObj == null)
                        {
                            acObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/AudioControlUI"));
                            acObj.name = "AudioControlUI";
                        }
                        ac = acObj.GetComponent<AudioControlUI>();
                    }
                    //弹出按钮
                    ac.GetSource("Eff2").PlayOneShot(ac.clips[ac.GetAudioClip("Eff2")]);
                    // On Android only, the show count is read from PlayerPrefs with a default of
                    // 0, raised by one, sent to TalkingData and written back.
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        //TalkingData统计：
                        StaticTalkingData.PropellingShowCount = PlayerPrefs.GetInt("PropellingShowCount", 0);
                        StaticTalkingData.PropellingShowCount++;
                        TestTalkingData.OnEvent("count", StaticTalkingData.PropellingShowCount, "推送商品提示出现总次数");
                        PlayerPrefs.SetInt("PropellingShowCount", StaticTalkingData.PropellingShowCount);
                    }
                }
    }

    void EZMarketingYes()
    {
                // Only offer 1 sets an order type for the recharge screen; offers 0 and 2 leave
                // RMBInit.typeOrder unchanged.
                if (everyMarketId == 1)//表示飞车
                {
                    RMBInit.typeOrder = 2;
                }

                // ac must already be set by CreateMarketingTip or Init before a button can call
                // this.
                ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);

                UISkip.lastScene = "CarGarage";

                // The object named LeavePrefabs must exist. Its current screen is destroyed, and
                // the recharge prefab is cloned, stored as the new current screen and fitted to
                // the display.
                LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();

                Destroy(leavePrefabs.curPrefabs);

                //充值预制
                GameObject RMBPrefabs = (GameObject)GameObject.Instantiate(leavePrefabs.RMBPrefabs);
                RMBPrefabs.name = "RMBPrefabs";

                leavePrefabs.curPrefabs = RMBPrefabs;

                //重新适配
                leavePrefabs.UIFixer(RMBPrefabs);

                ac.StopAll();

                if (curMarketingTip != null)
                {
                    Destroy(curMarketingTip);
                    curMarketingTip = null;
                }
                // Clearing the request stops UpdateMarketingTip from rebuilding the pop-up until
                // the next time window.
                isCreateMarketing = false;
                //TalkingData统计：
                if (Application.platform == RuntimePlatform.Android)
                {
                    StaticTalkingData.PropellingClickCount = PlayerPrefs.GetInt("PropellingClickCount");
                    StaticTalkingData.PropellingClickCount++;
                    TestTalkingData.OnEvent("count", StaticTalkingData.PropellingClickCount, "接受推送商品进入总次数");
                    PlayerPrefs.SetInt("PropellingClickCount", StaticTalkingData.PropellingClickCount);
                }
    }

    void EZMarketingNo()
    {
                if (curMarketingTip != null)
                {
                    Destroy(curMarketingTip);
                    curMarketingTip = null;
                }
                isCreateMarketing = false;
                ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }
    /// <summary>
    /// EveryTimeTip polls this to hold back its challenge while an offer is on screen.
    /// </summary>
    public GameObject GetCurMarketingTip()
    {
        return curMarketingTip;
    }
}
