/*
 * Runs the treasure-draw screen. Start copies the saved gem counts into the static gemsCount
 * array, reads how many draws were used today, sets the bottom label to a free draw or a coin
 * price, and opens a guide panel. RewardTip picks a star tier from that draw count, and
 * RewardGoods adds a random prize of coins, gems or rockets to StaticInfo.Profile and saves it.
 * The chest objects come from the public Create and Destroy methods, whose buttons call back into
 * the script passed in. Update spins the chest effect, refreshes the coin label when it changes,
 * removes the opened chest when its animation ends, and checks every frame for a new day, which
 * resets the count.
 */
using UnityEngine;
using System.Collections.Generic;

public class RewardInit : MonoBehaviour
{
    /// <summary>
    /// The guide, buy prompt, chest, chest effect and opened chest are parented under this
    /// transform; the tip panel and stars are not.
    /// </summary>
    public GameObject parent;
    //宝石数量
    public static int[] gemsCount = {0, 0, 0, 5, 0, 99};
    //取出已使用次数
    public static int curRewardCount = 0;
    //抽奖花费
    public static int[] rewardUseMoney = {0, 100, 200, 400, 800, 1600, 3200, 6400, 12800, 25600, 51200, 102400};
    //等级
    private static int[] rewardStarLevel = {1, 1, 1, 2, 2, 2, 3, 3, 4, 4, 5, 5};
    //音效
    public AudioClip[] audioClips;
    public SpriteText rewardTipText;
    
    public SpriteText moneyText;
    
    //星星
    public GameObject star;
    /// <summary>
    /// Stars shown by RewardTip or GuideRewardTip; DestroyOpenTreasure destroys each one and
    /// empties the list.
    /// </summary>
    private List<GameObject> curStar;
    //宝箱
    public GameObject treasure;
    public GameObject treasureOpen;
    public GameObject treasureEffect1;
    //提示框
    public GameObject tipPanel;
    //初次使用新手引导提示框
    public GameObject guideTipPanel;
    /// <summary>
    /// The closed chest made by CreateTreasure; DestroyTreasure sets it back to null.
    /// </summary>
    private GameObject curTreasure;
    /// <summary>
    /// The opened chest; Update destroys it and nulls it once its TreasureOpen animation stops
    /// playing.
    /// </summary>
    private GameObject curTreasureOpen;
    /// <summary>
    /// Effect made with the chest; Update rotates it for as long as this is not null.
    /// </summary>
    private GameObject curTreasureEffect1;
    /// <summary>
    /// Tip panel from RewardTip or GuideRewardTip, which RewardLanguage writes the prize text into.
    /// </summary>
    private GameObject curTipPanel;
    //是否播放宝箱打开动画
    private bool isPlayTreasureOpenAni = false;
    //宝石数量文本
    public SpriteText[] gemNumsText;
    //购买提示
    public GameObject buyTip;
    /// <summary>
    /// Buy prompt instance; while it is set, CreateBuyTip makes no second one.
    /// </summary>
    private GameObject curBuyTip;
    //新手引导提示
    public GameObject guideTip;
    /// <summary>
    /// Guide panel instance; while it exists, DestroyOpenTreasure keeps LHJCamera switched off.
    /// </summary>
    public GameObject curGuideTip;
    //暂停菜单
    public PauseMenu pauseMenu;
    //抽奖相机
    public GameObject LHJCamera;
    //奖励事件
    public RewardEvent rewardEvent;
    //底栏文字
    public SpriteText rewardFont;
    //奖励
    private int randId;
    
    //存储的金币数
    private int lastMoney = -1;
    //每个等级的星星起始坐标
    private float[] rewardStarPosX = {0, 0, -1.5f, -3f, -4.5f, -6f};
    //开始
    void Start()
    {
        pauseMenu.rewardObj = LHJCamera;
        curStar = new List<GameObject>();
        
        if (StaticInfo.Profile != null)
        {
            // In guide mode every stone count is set to 6 before the copy below, so each gem label
            // starts at 6.
            if (StaticInfo.isGuideReward)
            {
                StaticInfo.Profile.BlackStone = 6;
                StaticInfo.Profile.BlueStone = 6;
                StaticInfo.Profile.RedStone = 6;
                StaticInfo.Profile.YellowStone = 6;
                StaticInfo.Profile.GreenStone = 6;
                StaticInfo.Profile.PurpleStone = 6;
            }
            //存储的绿宝石
            gemsCount[0] = StaticInfo.Profile.GreenStone;
            //红宝石
            gemsCount[1] = StaticInfo.Profile.RedStone;
            //蓝宝石
            gemsCount[2] = StaticInfo.Profile.BlueStone;
            //黑宝石
            gemsCount[3] = StaticInfo.Profile.BlackStone;
            //紫宝石
            gemsCount[4] = StaticInfo.Profile.PurpleStone;
            //黄宝石
            gemsCount[5] = StaticInfo.Profile.YellowStone;
            // When isBuyGame is false the saved daily count is zeroed and saved, so the line after
            // this block reads 0 and the next draw is shown as free.
            if (!StaticInfo.Profile.isBuyGame)
            {
                curRewardCount = 0;
                StaticInfo.Profile.EveryDayRewardCount = 0;
                FileOperation.SaveProfile();
            }
            //取出已使用次数
            curRewardCount = StaticInfo.Profile.EveryDayRewardCount;
        }
        // Order matters: the label reads curRewardCount, which must already hold the saved value;
        // UpdateRewardCount may then zero it again on a new day and refresh the label a second
        // time.
        ResetRewardFont();
        UpdateGemNum();
        UpdateRewardCount();
        // The guide panel is created last and keeps LHJCamera off until DestroyGuide runs, either
        // directly or through CreateBuyTip.
        CreateGuide();
        //引导提示字体
        if (StaticInfo.isEnglishEdition)
        {
            rewardTipText.Text = "Win a VIP pack";
        }
        else
        {
            rewardTipText.Text = "有机会获取尊贵大礼包";
        }
    }
    //改变底栏文字
    public void ResetRewardFont()
    {
        // curRewardCount indexes rewardUseMoney: the first draw of a day is free, then the price
        // doubles from 100, so with three draws used the label asks for 400 coins.
        if (curRewardCount == 0)
        {
            if (StaticInfo.isEnglishEdition)
            {
                rewardFont.Text = "Free Treasure";
            }
            else
            {
                rewardFont.Text = "抽奖免费";
            }
        }
        else
        {
            if (StaticInfo.isEnglishEdition)
            {
                rewardFont.SetCharacterSize(2.0f);
                rewardFont.characterSpacing = 0.9f;
                rewardFont.Text = "Treasure Need " + rewardUseMoney[curRewardCount] + " Coin";
            }
            else
            {
                rewardFont.Text = "抽奖需要" + rewardUseMoney[curRewardCount] + "金币";
            }
        }
    }
    //创建新手指导
    public void CreateGuide()
    {
        // Only one guide panel exists at a time; a call while it is shown does nothing.
        if (curGuideTip == null)
        {
            curGuideTip = (GameObject)GameObject.Instantiate(guideTip);
            SpriteText Font1 = curGuideTip.transform.FindChild("Font1").GetComponent<SpriteText>();
            SpriteText Font2 = curGuideTip.transform.FindChild("Font2").GetComponent<SpriteText>();
            if (StaticInfo.isEnglishEdition)
            {
                curGuideTip.transform.position = new Vector3(0, -2, -2);
                Font1.Text = string.Empty;
                Font2.Text = string.Empty;
            }
            else
            {
                curGuideTip.transform.position = new Vector3(0, 0, -2);
                Font1.Text = "有机会获得尊贵礼包";
                Font2.Text = "有机会获得尊贵礼包";
            }
            curGuideTip.transform.parent = parent.transform;
            // The LHJCamera hierarchy stays off while the guide is shown; DestroyGuide turns it
            // back on.
            LHJCamera.SetActiveRecursively(false);
        }
    }
    //销毁指导
    public void DestroyGuide()
    {
        if (curGuideTip != null)
        {
            Destroy(curGuideTip);
            curGuideTip = null;
            LHJCamera.SetActiveRecursively(true);
        }
    }
    void Update()
    {
        // The effect turns one degree around z per frame, so its speed follows the frame rate.
        if (curTreasureEffect1 != null)
        {
            curTreasureEffect1.transform.Rotate(0f, 0f, 1f);
        }
        if (StaticInfo.Profile != null)
        {
            // The label is rewritten only when the balance changes; lastMoney starts at -1, so the
            // first frame with a profile writes it for any non-negative balance.
            if (lastMoney != StaticInfo.Profile.Coins)
            {
                moneyText.Text = StaticInfo.Profile.Coins.ToString();
                lastMoney = StaticInfo.Profile.Coins;
            }
        }
        // Set by DestroyOpenTreasure after it starts TreasureOpen; the opened chest is destroyed
        // on the first frame the animation is no longer playing.
        if (isPlayTreasureOpenAni)
        {
            if (curTreasureOpen != null)
            {
                if (!curTreasureOpen.animation.IsPlaying("TreasureOpen"))
                {
                    Destroy(curTreasureOpen);
                    curTreasureOpen = null;
                    isPlayTreasureOpenAni = false;
                }
            }
        }
        // Checked every frame so that a day change is picked up even while this screen stays open.
        UpdateRewardCount();
    }
    /// <summary>
    /// 创建购买
    /// </summary>
    /// <param name="money"></param>
    /// <param name="isTipMoney">是金币</param>
    public void CreateBuyTip(int money, bool isTipMoney)
    {
        // At most one buy prompt exists, and further calls are ignored while it is shown. The
        // guide panel is removed first so the two never appear together.
        if (curBuyTip == null)
        {
            DestroyGuide();
            curBuyTip = (GameObject)GameObject.Instantiate(buyTip);
            curBuyTip.transform.position = new Vector3(0, 0, 5);
            curBuyTip.transform.parent = parent.transform;
            GameObject buyTipPanel = curBuyTip.transform.GetChild(0).gameObject;
            SpriteText buyTipFont = buyTipPanel.transform.FindChild("Select_BuyLanguage").GetComponent<SpriteText>();
            // Buttons are wired by method name: Yes and No call EZBuyTipYes and EZBuyTipNo on
            // rewardEvent.
            UIButton yesBtn = buyTipPanel.transform.FindChild("Select_Yes").GetComponent<UIButton>();
            yesBtn.scriptWithMethodToInvoke = rewardEvent;
            yesBtn.methodToInvoke = "EZBuyTipYes";
            UIButton noBtn = buyTipPanel.transform.FindChild("Select_No").GetComponent<UIButton>();
            noBtn.scriptWithMethodToInvoke = rewardEvent;
            noBtn.methodToInvoke = "EZBuyTipNo";
            // isTipMoney selects the coin wording; false selects the gem wording.
            if (isTipMoney)
            {
                if (StaticInfo.isEnglishEdition)
                {
                    buyTipFont.SetCharacterSize(2.0f);
                    buyTipFont.Text = "Not much coins available now, would you like to buy more?";
                }
                else
                {
                    buyTipFont.Text = "金币不足     是否进入商城购买";
                }
            }
            else
            {
                if (StaticInfo.isEnglishEdition)
                {
                    buyTipFont.SetCharacterSize(1.95f);
                    buyTipFont.Text = "Not many diamond available now, would you like to buy more?";    
                }
                else
                {
                    buyTipFont.Text = "宝石不足     是否进入商城购买";
                }
            }
            // LHJCamera stays off until DestroyBuyTip turns it back on.
            LHJCamera.SetActiveRecursively(false);
        }
    }
    //销毁购买
    public void DestroyBuyTip()
    {
        if (curBuyTip != null)
        {
            Destroy(curBuyTip);
            curBuyTip = null;
            LHJCamera.SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// 更新奖励次数
    /// </summary>
    public void UpdateRewardCount()
    {
        if (StaticInfo.Profile != null)
        {
            System.DateTime time = System.DateTime.Now;
            // Only the day of the month is compared. Example: the last draw on the 7th stores 8;
            // the next Update on day 8 or later resets. A day before the 7th means the month has
            // turned, which resets too.
            if (time.Day >= StaticInfo.Profile.TomorrowDay ||
                time.Day < StaticInfo.Profile.TomorrowDay - 1)
            {
                // Storing today plus one makes both tests false for the rest of today, so the
                // reset runs once per day. Example: a reset on the 31st stores 32, and on the 1st,
                // 1 < 31 triggers the next reset.
                StaticInfo.Profile.TomorrowDay = time.Day;
                StaticInfo.Profile.TomorrowDay++;
                EverydayResetRewardCount();
            }
        }
    }
    /// <summary>
    /// 创建宝箱
    /// </summary>
    /// <param name="btnScript"></param>
    public void CreateTreasure(MonoBehaviour btnScript)
    {
        // LHJCamera goes off here; DestroyOpenTreasure turns it back on, while DestroyTreasure
        // leaves it as it is.
        LHJCamera.SetActiveRecursively(false);
        curTreasure = (GameObject)GameObject.Instantiate(treasure);
        curTreasure.transform.parent = parent.transform;
        // A tap on the chest calls EZTreasure on btnScript.
        UIButton btn = curTreasure.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = btnScript;
        btn.methodToInvoke = "EZTreasure";
        // The effect is rotated by Update and destroyed in DestroyOpenTreasure.
        curTreasureEffect1 = (GameObject)GameObject.Instantiate(treasureEffect1);
        curTreasureEffect1.transform.parent = parent.transform;
    }
    //销毁宝箱
    public void DestroyTreasure()
    {
        if (curTreasure != null)
        {
            Destroy(curTreasure);
            curTreasure = null;
        }
    }
    /// <summary>
    /// 创建开启的宝箱
    /// </summary>
    /// <param name="btnScript"></param>
    public void CreateOpenTreasure(MonoBehaviour btnScript)
    {
        curTreasureOpen = (GameObject)GameObject.Instantiate(treasureOpen);
        curTreasureOpen.transform.parent = parent.transform;
        // A tap on the opened chest calls EZTreasureOpen on btnScript.
        UIButton btn = curTreasureOpen.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = btnScript;
        btn.methodToInvoke = "EZTreasureOpen";
    }
    /// <summary>
    /// 销毁打开的宝箱
    /// </summary>
    public void DestroyOpenTreasure()
    {
        // LHJCamera comes back on only when no guide panel is showing.
        if (curGuideTip != null)
        {
            LHJCamera.SetActiveRecursively(false);
        }
        else
        {
            LHJCamera.SetActiveRecursively(true);
        }
        // Setting the field to null ends the rotation in Update.
        Destroy(curTreasureEffect1);
        curTreasureEffect1 = null;
        if (curTreasureOpen != null)
        {
            // The opened chest is not destroyed here: the flag below lets Update remove it after
            // the animation finishes.
            curTreasureOpen.animation.Play("TreasureOpen");
        }
        isPlayTreasureOpenAni = true;
        // The prize panel and all stars are removed together, and the list is emptied for the next
        // draw.
        Destroy(curTipPanel);
        curTipPanel = null;
        for (int i = 0; i < curStar.Count; i++)
        {
            Destroy(curStar[i]);
        }
        curStar.Clear();
    }
    /// <summary>
    /// 宝箱打开提示
    /// </summary>
    public void RewardTip()
    {
        curTipPanel = (GameObject)GameObject.Instantiate(tipPanel);
        curTipPanel.transform.position = new Vector3(0f, 0f, -5f);
        curTipPanel.transform.localScale = new Vector3(0f, 0f, 0f);
        // The star count is the tier that rewardStarLevel gives for today's draw count: draws 1 to
        // 3 give one star, 4 to 6 two, 7 and 8 three, 9 and 10 four, and 11 and 12 five.
        for (int i = 0; i < rewardStarLevel[curRewardCount]; i++)
        {
            GameObject newStar = (GameObject)Instantiate(star);
            newStar.name = "Star" + (i+1);
            // rewardStarPosX holds the first star's x for each tier, so stars spaced 3 apart are
            // centred on the panel: tier 3 gives -3, 0 and 3, and tier 2 gives -1.5 and 1.5. Stars
            // sit 3 below the panel and 0.1 lower on z.
            newStar.transform.localPosition = curTipPanel.transform.position + new Vector3(
                rewardStarPosX[rewardStarLevel[curRewardCount]] + (i * 3), -3f, -0.1f);
            curStar.Add(newStar);
        }
        // RewardGoods indexes with the same curRewardCount, so the prize tier matches the stars
        // shown.
        RewardGoods();
    }

    /// <summary>
    /// Guide version of RewardTip: it always shows five stars at x -6 to 6 and does not call
    /// RewardGoods, so nothing is granted.
    /// </summary>
    public void GuideRewardTip()
    {
        curTipPanel = (GameObject)GameObject.Instantiate(guideTipPanel);
        curTipPanel.transform.position = new Vector3(0f, 0f, -5f);
        curTipPanel.transform.localScale = new Vector3(0f, 0f, 0f);
        for (int i = 0; i < 5; i++)
        {
            GameObject newStar = (GameObject)Instantiate(star);
            newStar.name = "Star" + (i+1);
            newStar.transform.localPosition = curTipPanel.transform.position + new Vector3(-6 + (i * 3), -3f, -0.1f);
            curStar.Add(newStar);
        }
    }
    /// <summary>
    /// 奖励语言
    /// </summary>
    /// <param name="type"></param>
    /// <param name="count"></param>
    public void RewardLanguage(int type, int count)
    {
        // Nothing happens when no tip panel is shown.
        if (curTipPanel == null)
        {
            return;
        }
        SpriteText tipFont = curTipPanel.transform.FindChild("TipFont").GetComponent<SpriteText>();
        // The type sets the text and which of the panel's first three children is opaque: 0 for
        // coins, 1 for gems, 2 for rockets. Child 3 stays transparent in all three cases, and any
        // other type changes nothing.
        switch (type)
        {
            case 0:
                //金币
                if (StaticInfo.isEnglishEdition)
                {
                    tipFont.Text = "Coin" + "*" + count;
                }
                else
                {
                    tipFont.Text = "金币" + "+" + count;
                }
                curTipPanel.transform.GetChild(0).renderer.material.color = new Color(1f, 1f, 1f, 1f);
                curTipPanel.transform.GetChild(1).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                curTipPanel.transform.GetChild(2).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                curTipPanel.transform.GetChild(3).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                break;
            case 1:
                //宝石
                if (StaticInfo.isEnglishEdition)
                {
                    tipFont.Text = "Random Diamond" + "*" + count;
                }
                else
                {
                    tipFont.Text = "宝石x" + count;
                }
                curTipPanel.transform.GetChild(0).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                curTipPanel.transform.GetChild(1).renderer.material.color = new Color(1f, 1f, 1f, 1f);
                curTipPanel.transform.GetChild(2).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                curTipPanel.transform.GetChild(3).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                break;
            case 2:
                //火箭
                if (StaticInfo.isEnglishEdition)
                {
                    tipFont.Text = "Rocket" + "*" + count;
                }
                else
                {
                    tipFont.Text = "火箭喷射" + "+" + count;
                }
                curTipPanel.transform.GetChild(0).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                curTipPanel.transform.GetChild(1).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                curTipPanel.transform.GetChild(2).renderer.material.color = new Color(1f, 1f, 1f, 1f);
                curTipPanel.transform.GetChild(3).renderer.material.color = new Color(1f, 1f, 1f, 0f);
                break;
        }
    }
    //派发礼物
    private void RewardGoods()
    {
        // Without a profile no prize is given and nothing is saved.
        if (StaticInfo.Profile == null)
        {
            return;
        }
        // The tier is rewardStarLevel[curRewardCount], the same value as the star count in
        // RewardTip. Random.Range with ints excludes the upper bound, so tiers 1 to 3 choose among
        // six equally likely outcomes, tier 4 among five and tier 5 among four.
        switch (rewardStarLevel[curRewardCount])
        {
            case 1:
                // Example: with no draws used the tier is 1, and randId 3 adds two gems of random
                // colour and shows a gem count of 2.
                randId = Random.Range(0, 6);
                if (randId == 0)
                {
                    StaticInfo.Profile.Coins += 99;
                    RewardLanguage(0, 99);
                }
                else if (randId == 1)
                {
                    StaticInfo.Profile.Coins += 299;
                    RewardLanguage(0, 299);
                }
                else if (randId == 2)
                {
                    // Gems are added to the profile one at a time; SetGemData then copies all six
                    // counts into gemsCount and refreshes the labels.
                    RandomAddGem();
                    SetGemData();
                    RewardLanguage(1, 1);
                }
                else if (randId == 3)
                {
                    RandomAddGem(); RandomAddGem();
                    SetGemData();
                    RewardLanguage(1, 2);
                }
                else if (randId == 4)
                {
                    RandomAddGem(); RandomAddGem(); RandomAddGem();
                    SetGemData();
                    RewardLanguage(1, 3);
                }
                else if (randId == 5)
                {
                    StaticInfo.Profile.RocketEjectorCount += 1;
                    RewardLanguage(2, 1);
                }
                break;
            case 2:
                randId = Random.Range(0, 6);
                if (randId == 0)
                {
                    StaticInfo.Profile.Coins += 555;
                    RewardLanguage(0, 555);
                }
                else if (randId == 1)
                {
                    StaticInfo.Profile.Coins += 888;
                    RewardLanguage(0, 888);
                }
                else if (randId == 2)
                {
                    StaticInfo.Profile.Coins += 1300;
                    RewardLanguage(0, 1300);
                }
                else if (randId == 3)
                {
                    for (int i = 0; i < 6; i++)
                    {
                        RandomAddGem();
                    }
                    SetGemData();
                    RewardLanguage(1, 6);
                }
                else if (randId == 4)
                {
                    StaticInfo.Profile.RocketEjectorCount += 1;
                    RewardLanguage(2, 1);
                }
                else if (randId == 5)
                {
                    StaticInfo.Profile.RocketEjectorCount += 2;
                    RewardLanguage(2, 2);
                }
                break;
            case 3:
                randId = Random.Range(0, 6);
                if (randId == 0)
                {
                    StaticInfo.Profile.Coins += 3000;
                    RewardLanguage(0, 3000);
                }
                else if (randId == 1)
                {
                    StaticInfo.Profile.Coins += 5000;
                    RewardLanguage(0, 5000);
                }
                else if (randId == 2)
                {
                    for (int i = 0; i < 12; i++)
                    {
                        RandomAddGem();
                    }
                    SetGemData();
                    RewardLanguage(1, 12);
                }
                else if (randId == 3)
                {
                    for (int i = 0; i < 24; i++)
                    {
                        RandomAddGem();
                    }
                    SetGemData();
                    RewardLanguage(1, 24);
                }
                else if (randId == 4)
                {
                    StaticInfo.Profile.RocketEjectorCount += 3;
                    RewardLanguage(2, 3);
                }
                else if (randId == 5)
                {
                    StaticInfo.Profile.RocketEjectorCount += 6;
                    RewardLanguage(2, 6);
                }
                break;
            case 4:
                randId = Random.Range(0, 5);
                if (randId == 0)
                {
                    StaticInfo.Profile.Coins += 8888;
                    RewardLanguage(0, 8888);
                }
                else if (randId == 1)
                {
                    StaticInfo.Profile.Coins += 7777;
                    RewardLanguage(0, 7777);
                }
                else if (randId == 2)
                {
                    for (int i = 0; i < 30; i++)
                    {
                        RandomAddGem();
                    }
                    SetGemData();
                    RewardLanguage(1, 30);
                }
                else if (randId == 3)
                {
                    StaticInfo.Profile.RocketEjectorCount += 5;
                    RewardLanguage(2, 5);
                }
                else if (randId == 4)
                {
                    StaticInfo.Profile.RocketEjectorCount += 10;
                    RewardLanguage(2, 10);
                }
                break;
            case 5:
                randId = Random.Range(0, 4);
                if (randId == 0)
                {
                    StaticInfo.Profile.Coins += 20000;
                    RewardLanguage(0, 20000);
                }
                else if (randId == 1)
                {
                    for (int i = 0; i < 60; i++)
                    {
                        RandomAddGem();
                    }
                    SetGemData();
                    RewardLanguage(1, 60);
                }
                else if (randId == 2)
                {
                    StaticInfo.Profile.RocketEjectorCount += 12;
                    RewardLanguage(2, 12);
                }
                else if (randId == 3)
                {
                    StaticInfo.Profile.RocketEjectorCount += 20;
                    RewardLanguage(2, 20);
                }
                break;
            default:
                break;
        }
        // The profile is saved after every branch, including the default one that grants nothing.
        FileOperation.SaveProfile();
    }
    //随机产生宝石
    private void RandomAddGem()
    {
        // This local randId hides the field of the same name, so choosing a colour leaves the
        // prize roll untouched. Each of the six colours has a 1 in 6 chance, and the index order
        // matches gemsCount.
        int randId = Random.Range(0, 6);
        if (randId == 0)
        {
            StaticInfo.Profile.GreenStone += 1;
        }
        else if (randId == 1)
        {
            StaticInfo.Profile.RedStone += 1;
        }
        else if (randId == 2)
        {
            StaticInfo.Profile.BlueStone += 1;
        }
        else if (randId == 3)
        {
            StaticInfo.Profile.BlackStone += 1;
        }
        else if (randId == 4)
        {
            StaticInfo.Profile.PurpleStone += 1;
        }
        else if (randId == 5)
        {
            StaticInfo.Profile.YellowStone += 1;
        }
    }
    /// <summary>
    /// 更新宝石数量文本
    /// </summary>
    public void UpdateGemNum()
    {
        // Label i shows gemsCount[i], so gemNumsText must follow the same colour order (green,
        // red, blue, black, purple, yellow) and have no more than six entries.
        for (int i = 0; i < gemNumsText.Length; i++)
        {
            gemNumsText[i].Text = gemsCount[i].ToString();
        }
    }
    //设置宝石数据
    public void SetGemData()
    {
        //存储的绿宝石
        gemsCount[0] = StaticInfo.Profile.GreenStone;
        //红宝石
        gemsCount[1] = StaticInfo.Profile.RedStone;
        //蓝宝石
        gemsCount[2] = StaticInfo.Profile.BlueStone;
        //黑宝石
        gemsCount[3] = StaticInfo.Profile.BlackStone;
        //紫宝石
        gemsCount[4] = StaticInfo.Profile.PurpleStone;
        //黄宝石
        gemsCount[5] = StaticInfo.Profile.YellowStone;
        // The labels are refreshed only after all six counts are copied.
        UpdateGemNum();
    }
    /// <summary>
    /// 设置数据宝石数量
    /// </summary>
    public void SetGemCount()
    {
        // This is the reverse of SetGemData: gemsCount is written back to the profile and saved,
        // and nothing happens without a profile.
        if (StaticInfo.Profile != null)
        {
            StaticInfo.Profile.GreenStone = gemsCount[0];
            StaticInfo.Profile.RedStone = gemsCount[1];
            StaticInfo.Profile.BlueStone = gemsCount[2];
            StaticInfo.Profile.BlackStone = gemsCount[3];
            StaticInfo.Profile.PurpleStone = gemsCount[4];
            StaticInfo.Profile.YellowStone = gemsCount[5];
            FileOperation.SaveProfile();
        }
    }
    //第二天重置抽奖次数
    public void EverydayResetRewardCount()
    {
        if (StaticInfo.Profile != null)
        {
            // The daily count is zeroed in three places: the StaticTalkingData counter with its
            // PlayerPrefs key, curRewardCount, and the saved profile. The label is then reset so
            // the next draw reads as free.
            StaticTalkingData.EverydayRewardCount = 0;
            PlayerPrefs.SetInt("EverydayRewardCount", StaticTalkingData.EverydayRewardCount);
            curRewardCount = 0;
            StaticInfo.Profile.EveryDayRewardCount = curRewardCount;
            FileOperation.SaveProfile();
            ResetRewardFont();
        }
    }
}
