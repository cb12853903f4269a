/*
 * Each physics step, unless the player profile turns tips off or the full game is not bought, this
 * advances the offer schedule in EveryMarketing and then its own challenge schedule. A due
 * challenge waits while an offer is pending or shown, and a pending offer removes any challenge
 * already up. Accepting picks a random unlocked map, stores the race selection in static fields
 * and swaps the current screen for the player-selection screen. Declining clears the challenge and
 * its rank.
 */
using UnityEngine;
using System.Collections;

public class EveryTimeTip : MonoBehaviour
{
    public GameObject parent;

    public GameObject guideTip;
    private GameObject curGuideTip;

    public GameObject challengeTip;
    private GameObject curChallengeTip;
    private bool isCreateChallengeTip;

    public EveryMarketing marketing;

    private GameObject acObj;
    public AudioControlUI ac;

    /// <summary>
    /// Endless-mode level index for each map slot, read by map index in EZChallengeYes.
    /// </summary>
    private int[] endlessIndex = { 100, 101, 102, 103, 104, 105, 106, 107 };

    public static int multiply=1;
    public static float tipTime = 1;

    void Start()
    {

    }

    /// <summary>
    /// Builds the challenge 1.5 seconds after the coroutine starts, bypassing both the schedule and
    /// the offer check.
    /// </summary>
    IEnumerator GuideChallengeTip()
    {
        yield return new WaitForSeconds(1.5f);
        CreateChallengeTip();
    }
    void FixedUpdate()
    {
        // The A key is tested before the profile checks, so it builds a challenge even when tips
        // are turned off. A null profile passes both checks.
        if (Input.GetKeyDown(KeyCode.A))
        {
            CreateChallengeTip();
        }
        if (StaticInfo.Profile != null && !StaticInfo.Profile.isShowMarketingAndChallenge)
        {
            return;
        }
        //若没有购买正式版飞车
        if (StaticInfo.Profile != null && !StaticInfo.Profile.isBuyGame)
        {
            return;
        }
        // The offer runs first so its request flag is current when EveryTimeCreateTip reads it in
        // the same step.
        if(marketing!=null){
            marketing.UpdateMarketingTip();
        }
        EveryTimeCreateTip();
    }
    void MarketingUpdate()
    {
        if (marketing != null)
        {
            marketing.UpdateMarketingTip();
        }
    }
    void EveryTimeCreateTip()
    {
            // This is the same scheme as EveryMarketing but with its own static fields. The first
            // window opens at 0.97 minutes (about 58 s); after that the period is 4*multiply
            // minutes, so it fires from 7.97, then from 11.97, and so on.
            if (Time.time / 60.0f % (tipTime * multiply) >= (tipTime * multiply - 0.03f))
            {
                if(tipTime==1){
                    tipTime = 4;
                }
                multiply++;

                if(!isCreateChallengeTip){
                    isCreateChallengeTip = true;
                }
            }

            //两个创建都能运行的话，就会会创建在一起，也就是电信礼包创建的时候保证不显示任何提示已确保玩家看到
            //1电信礼包显示，挑战提示没有显示
            //2电信礼包显示，挑战提示显示
            //3电信礼包没有显示，挑战没有显示
            //解决方法：
            //电信礼包显示以后 会监测挑战提示的状态，如果没有显示也不显示 如果显示则马上消失
            if (marketing != null)
            {
                // A pending offer cancels a challenge that is not yet shown and closes one already
                // on screen.
                if (marketing.isCreateMarketing)
                {
                    isCreateChallengeTip = false;
                    if (curChallengeTip != null)
                    {
                        Destroy(curChallengeTip);
                        curChallengeTip = null;
                    }
                }
                // A due challenge waits while the offer pop-up still exists and appears on a later
                // step after the pop-up closes.
                if (isCreateChallengeTip)
                {
                    if (marketing.GetCurMarketingTip() == null)
                    {
                        CreateChallengeTip();
                    }
                }
            }
            else if (isCreateChallengeTip)
            {
                    // Without an EveryMarketing reference, a due challenge is built at once.
                    CreateChallengeTip();
            }
    }

    private void CreateChallengeTip()
    {
        if (curChallengeTip == null)
        {
                    curChallengeTip = (GameObject)GameObject.Instantiate(challengeTip);
                    // The world position is set before parenting, so the pop-up stays there under
                    // parent.
                    curChallengeTip.transform.position = new Vector3(0, 0, -2);
                    curChallengeTip.transform.parent = parent.transform;

                    GameObject animObj = curChallengeTip.transform.GetChild(0).gameObject;
                    UIButton yesBtn = animObj.transform.FindChild("ChallengeYes").GetComponent<UIButton>();
                    yesBtn.scriptWithMethodToInvoke = this;
                    yesBtn.methodToInvoke = "EZChallengeYes";

                    UIButton noBtn = animObj.transform.FindChild("ChallengeNo").GetComponent<UIButton>();
                    noBtn.scriptWithMethodToInvoke = this;
                    noBtn.methodToInvoke = "EZChallengeNo";
                    //创建挑战提示，获取AudioControlUI声音播放器
                    //获取的是AudioControl的脚本【如果电信礼包和挑战提示命令一致 则不会被创建两次】
                    if (acObj == null)
                    {
                        // The sound object is looked up once per instance, and the same
                        // AudioControlUI is passed to the offer script so its buttons have a
                        // player even if it never looked one up itself.
                        acObj = GameObject.Find("AudioControlUI");
                        // Entered straight from the results, the scene has no sound object yet.
                        if (acObj == null)
                        {
                            acObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/AudioControlUI"));
                            acObj.name = "AudioControlUI";
                        }
                        ac = acObj.GetComponent<AudioControlUI>();

                        //传递声音接口
                        if (marketing != null)
                        {
                            marketing.Init(ac);
                        }
                    }
                    //弹出按钮
                    ac.GetSource("Eff2").PlayOneShot(ac.clips[ac.GetAudioClip("Eff2")]);
                    //TalkingData统计：
                    if (Application.platform == RuntimePlatform.Android)
                    {
                        StaticTalkingData.ChallengeShowCount = PlayerPrefs.GetInt("ChallengeShowCount");
                        StaticTalkingData.ChallengeShowCount++;
                        TestTalkingData.OnEvent("count", StaticTalkingData.ChallengeShowCount, "被挑战总次数");
                        PlayerPrefs.SetInt("ChallengeShowCount", StaticTalkingData.ChallengeShowCount);
                    }
        }
    }

    void EZChallengeYes()
    {
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
        // Ends as the index of the first locked map, or stays the number of maps when none is
        // locked.
        int maxUnLockMapId = SelectMapInit.isLock.Length;
        for (int k = 0; k < SelectMapInit.isLock.Length; k++)
        {
            if (SelectMapInit.isLock[k])
            {
                maxUnLockMapId = k;
                break;
            }
        }

        // The challenge's first child carries ChallengeTip, whose rankModel becomes the current
        // rank.
        ChallengeTip ct = curChallengeTip.transform.GetChild(0).GetComponent<ChallengeTip>();

        StaticInfo.CurrentRank = ct.rankModel;

        // Integer Random.Range excludes the maximum, so only maps before the first locked one are
        // chosen. With isLock false, false, true, maxUnLockMapId is 2 and the map is 0 or 1.
        SelectMapInit.mapTypeId = Random.Range(0, maxUnLockMapId);

        StaticInfo.SelectSC = SelectMapInit.scene[SelectMapInit.mapTypeId];
        // The same map index selects both the scene and the endless level.
        StaticInfo.SelectedLevelIndex = endlessIndex[SelectMapInit.mapTypeId];

        CoverEvent.modelType = 2;

        UISkip.lastScene = "Cover";

        LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();

        Destroy(leavePrefabs.curPrefabs);

        GameObject selectPlayerPrefabs = (GameObject)GameObject.Instantiate(leavePrefabs.selectPlayerPrefabs);
        selectPlayerPrefabs.name = "SelectPlayerPrefabs";

        leavePrefabs.curPrefabs = selectPlayerPrefabs;

        //重新适配
        leavePrefabs.UIFixer(selectPlayerPrefabs);

        //退出播放器
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
        ac.StopAll();

        if (curChallengeTip != null)
        {
            Destroy(curChallengeTip);
            curChallengeTip = null;
        }
        isCreateChallengeTip = false;
        //TalkingData统计：
        if (Application.platform == RuntimePlatform.Android)
        {
            StaticTalkingData.ChallengeClickCount = PlayerPrefs.GetInt("ChallengeClickCount");
            StaticTalkingData.ChallengeClickCount++;
            TestTalkingData.OnEvent("count", StaticTalkingData.ChallengeClickCount, "接受挑战总次数");
            PlayerPrefs.SetInt("ChallengeClickCount", StaticTalkingData.ChallengeClickCount);
        }
    }

    void EZChallengeNo()
    {
        if (curChallengeTip != null)
        {
            Destroy(curChallengeTip);
            curChallengeTip = null;
        }
        isCreateChallengeTip = false;

        // Declining drops the rank that a challenge may have set.
        StaticInfo.CurrentRank = null;

        if (ac != null)
        {
            ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
        }
    }
}
