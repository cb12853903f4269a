/*
 * Builds the shop screen as a scroll list of four paid items and runs their purchases, with the
 * events coming back through rmbEvent. Start picks the prefab and price order from the static
 * typeOrder, then greys the buy buttons of car unlocks the profile already holds. Buying takes two
 * steps: CreateBuyTipFrame shows a confirmation and records selectBuyId, then BuySucceed applies
 * that id's reward to StaticInfo.Profile, saves it and opens a success frame showing the item's
 * prop and stars. Guide flags in StaticInfo can add a pointing finger over the shop button or the
 * first item. typeOrder is read once in Start and reset to 0, so another screen must set it each
 * time before this one loads.
 */
using UnityEngine;

public class RMBInit : MonoBehaviour {
	public GameObject parent;

    public AudioClip audioClip;

	public GameObject shopBtn;
	public UIScrollList	list;
	public RMBEvent rmbEvent;

	public GameObject frame;
	public GameObject				side;
	public GameObject	star;
	public GameObject[] props;

	public SpriteText moneyText;

	public GameObject buyTipFrame;
	private GameObject curBuyTipFrame;
	
	/// <summary>
	/// Buy button of each list item, indexed by list position rather than by prefab number, so
	/// BuyFinish greys whatever item sits at that slot.
	/// </summary>
	private GameObject[] curBuyBtn;

	public GameObject buySucceedFrame;
	private GameObject curBuySucceedFrame;
	
	/// <summary>
	/// Star count per purchase id; its length also fixes how many list items Start creates.
	/// </summary>
	private int[] buyLevel = new int[] { 3, 4, 4, 4 };
	/// <summary>
	/// Starting x offset of the first star, indexed by star count: 3 stars start at -3 and 4 stars
	/// at -4.5, which with 3-unit spacing centres the row at -3, 0, 3 or -4.5, -1.5, 1.5, 4.5.
	/// </summary>
	private float[] levelPos = new float[] { 0f, 0f, -1.5f, -3f, -4.5f, -6f };
	/// <summary>
	/// This array and buyTwoTip are indexed by purchase id; Start swaps in the English arrays for
	/// the English edition.
	/// </summary>
	private string[] buyTip = new string[] { "火箭喷射器", "十万金币", "高富帅", "白富美" };
	private string[] buyTipEN =new string[]{"Rocket","100000 coins","Gao Fu Shuai","Bai Fu Mei"};
	private string[] buyTwoTip = new string[] { "火箭喷射+70", "金币+100000", "解锁人物“Honor”  赠送15000金币", "解锁人物“Emily”   赠送20000金币" };
	private string[] buyTwoTip2={"Rocket*70","100000 coins","Unlock Honor 15000coins", "Unlock Emily 20000scoins"};
	/// <summary>
	/// Price labels indexed by prefab number, so the Order arrays can reach entries past the first
	/// four, e.g. Order4 uses index 8 for a $150000 label.
	/// </summary>
	private int[] buyMoney = new int[]{1500,5000,9999,99998,1200,50000,40000,50000,150000,9999,9999,9999,100000};

	private bool isBuyLevelMaxLady;
	private bool isBuyLevelMaxBoss;
	private bool isBuyLevelMaxYellow;
	
	/// <summary>
	/// Set back to -1 whenever a success frame opens.
	/// </summary>
	public int sureBuyId=-1;
	/// <summary>
	/// Purchase id stored by CreateBuyTipFrame and read by BuySucceed.
	/// </summary>
	private int selectBuyId;

	/// <summary>
	/// When typeOrder is N, OrderN maps list position to prefab number; e.g. Order2 puts prefab 3
	/// in the first slot.
	/// </summary>
	private int[] Order1 = new int[] { 1, 0, 2, 3 };
	private int[] Order2 = new int[] { 3, 0, 1, 2 };
	private int[] Order3 = new int[] { 2, 0, 1, 3 };
	private int[] Order4 = new int[] { 8, 0, 1, 2 };
	/// <summary>
	/// Static, so another screen can choose the ordering before Start runs; Start resets it to 0
	/// after building the list.
	/// </summary>
	public static int typeOrder = 0;

	public GameObject finger;
	private GameObject curFinger;
	private GameObject tempGuideObj1;
	private GameObject tempGuideObj2;

	/// <summary>
	/// Record which ordering Start used, so the car-unlock greying in Start and BuySucceed picks
	/// the right list slot.
	/// </summary>
	private bool isGril;
	private bool isBoss;
	private bool isGift;
	void Start () {
        if (StaticInfo.isEnglishEdition)
        {
            buyTwoTip = buyTwoTip2;
            buyTip = buyTipEN;
        }
        // One slot per list item, filled in the build loop below.
        curBuyBtn = new GameObject[buyLevel.Length];
		isBuyLevelMaxLady=false;
		isBuyLevelMaxBoss=false;
		isBuyLevelMaxYellow=false;
		// Jump-buy guide: sets the shop button collider depth to -5 and places a finger under
		// parent; Update reapplies the collider size every frame while the flag stays set.
		if(StaticInfo.isGuideBuyJump)
		{
			BoxCollider shopBoxCollider=shopBtn.GetComponent<BoxCollider>();
			shopBoxCollider.size=new Vector3(shopBoxCollider.size.x,shopBoxCollider.size.y,-5f);
			curFinger=(GameObject)(Instantiate(finger));
			BoxCollider bc=curFinger.GetComponent<BoxCollider>();
			bc.size=new Vector3(250f,100f,0f);
			curFinger.transform.position=new Vector3(-14f,14f,17f);
			curFinger.transform.parent=parent.transform;
		}
        UIListItem frameTemp = null;
		SpriteText moneyTemp=null;
		for (int i = 0;i<buyLevel.Length; i++)
		{
            // Each branch loads RMB_Frame<n> or RMB_Frame<n>EN from Resources, where n comes from
            // the chosen Order array, or is the position itself for typeOrder 0 or any other
            // value, and labels the item with buyMoney[n]. Example: typeOrder 2 and i 0 give n 3,
            // prefab UI/RMB/RMB_Frame3 and label $99998.
            if (typeOrder == 1)
            {
                if (StaticInfo.isEnglishEdition)
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order1[i] + "EN"));
                }
                else
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order1[i].ToString()));
                }
                moneyTemp = frameTemp.transform.FindChild("Money").GetComponent<SpriteText>();
                // No price is shown in the English edition or while isInLogo is set.
                if (StaticInfo.isInLogo || StaticInfo.isEnglishEdition)
                {
                    moneyTemp.Text = "";
                }
                else
                {
                    moneyTemp.Text = "$" + buyMoney[Order1[i]];
                }
            }
            else if (typeOrder == 2)
            {
                if (StaticInfo.isEnglishEdition)
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order2[i] + "EN"));
                }
                else
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order2[i].ToString()));
                }
                isGril = true;
                moneyTemp = frameTemp.transform.FindChild("Money").GetComponent<SpriteText>();
                if (StaticInfo.isInLogo || StaticInfo.isEnglishEdition)
                {
                    moneyTemp.Text = "";
                }
                else
                {
                    moneyTemp.Text = "$" + buyMoney[Order2[i]];
                }
            }
            else if (typeOrder == 3)
            {
                if (StaticInfo.isEnglishEdition)
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order3[i] + "EN"));
                }
                else
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order3[i].ToString()));
                }
                isBoss = true;
                moneyTemp = frameTemp.transform.FindChild("Money").GetComponent<SpriteText>();
                if (StaticInfo.isInLogo || StaticInfo.isEnglishEdition)
                {
                    moneyTemp.Text = "";
                }
                else
                {
                    moneyTemp.Text = "$" + buyMoney[Order3[i]];
                }
            }
            else if (typeOrder == 4)
            {
                if (StaticInfo.isEnglishEdition)
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order4[i] + "EN"));
                }
                else
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + Order4[i].ToString()));
                }
                isGift = true;
                moneyTemp = frameTemp.transform.FindChild("Money").GetComponent<SpriteText>();
                if (StaticInfo.isInLogo || StaticInfo.isEnglishEdition)
                {
                    moneyTemp.Text = "";
                }
                else
                {
                    moneyTemp.Text = "$" + buyMoney[Order4[i]];
                }
            }
            else
            {
                if (StaticInfo.isEnglishEdition)
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + i + "EN"));
                }
                else
                {
                    frameTemp = list.CreateItem((GameObject)Resources.Load("UI/RMB/RMB_Frame" + i.ToString()));  
                }
                moneyTemp = frameTemp.transform.FindChild("Money").GetComponent<SpriteText>();
                if (StaticInfo.isInLogo || StaticInfo.isEnglishEdition)
                {
                    moneyTemp.Text = "";
                }
                else
                {
                    moneyTemp.Text = "$" + buyMoney[i];
                }
            }
			// Both guides point at the first item and clear their flag so the hint runs once.
			// CreateGuideFinger does nothing when a finger already exists, such as the jump-guide
			// finger, but the flag is cleared anyway.
			if(StaticInfo.isGuideBuyRocket && i==0)
			{
				CreateGuideFinger(frameTemp.gameObject,new Vector3(2f,-14f,-14f));
				StaticInfo.isGuideBuyRocket=false;
			}
			if(StaticInfo.isGuideBuyMoney && i==0)
			{
				CreateGuideFinger(frameTemp.gameObject,new Vector3(2f,-14f,-14f));
				StaticInfo.isGuideBuyMoney=false;
			}
			// The item and its buy button both send their events to rmbEvent.
			curBuyBtn[i] = frameTemp.gameObject.transform.FindChild("RMB_Buy").gameObject;
			UIButton buyButton = curBuyBtn[i].GetComponent<UIButton>();
			buyButton.scriptWithMethodToInvoke = rmbEvent;
			
			UIButton frameButton=frameTemp.GetComponent<UIButton>();
			frameButton.scriptWithMethodToInvoke=rmbEvent;
		}
		
		typeOrder = 0;
		
		if(StaticInfo.Profile != null)
		{
			// A false HasBossCar marks the car as bought, since BuySucceed case 2 sets it false.
			// In the default, boss (Order3) and girl (Order2) orderings, slots 2, 0 and 3
			// respectively hold prefab 2.
			if(!StaticInfo.Profile.HasBossCar)
			{
				if(isBoss)
					BuyFinish(0);
				else if(isGril)
					BuyFinish(3);
				else
					BuyFinish(2);
			}
			// Same rule for the lady car: in the default, boss and girl orderings, slots 3, 3 and
			// 0 respectively hold prefab 3.
			if(!StaticInfo.Profile.HasLadyCar)
			{
				if(isBoss)
					BuyFinish(3);
				else if(isGril)
					BuyFinish(0);
				else
					BuyFinish(3);
			}
		}
		ResetMoneyText();
		Resources.UnloadUnusedAssets();
	}
	/// <summary>
	/// Marks the buy button at list slot id as bought by tinting it half grey.
	/// </summary>
	private void BuyFinish(int id)
	{
		curBuyBtn[id].renderer.material.color=new Color(0.5f,0.5f,0.5f,1f);
	}
	/// <summary>
	/// Adds a finger under the given item, offset by pos, only when no finger exists yet, and moves
	/// that item's RMB_Buy to z 13.
	/// </summary>
	public void CreateGuideFinger(GameObject parent,Vector3 pos)
	{
		if(curFinger==null)
		{
			curFinger=(GameObject)Instantiate(finger);
			curFinger.transform.position=parent.transform.position+pos;
			curFinger.transform.parent=parent.transform;
			GameObject buyBtn=parent.transform.FindChild("RMB_Buy").gameObject;
			Vector3 v3=buyBtn.transform.position;
			v3.z=13f;
			buyBtn.transform.position=v3;
		}
	}
	void Update () {
		if(StaticInfo.isGuideBuyJump)
		{
			BoxCollider shopBoxCollider=shopBtn.GetComponent<BoxCollider>();
			shopBoxCollider.size=new Vector3(shopBoxCollider.size.x,shopBoxCollider.size.y,-5f);
		}
	}
	
	/// <summary>
	/// Leaves the label unchanged when there is no profile.
	/// </summary>
	public void ResetMoneyText()
	{
		if(StaticInfo.Profile != null)
		{
			moneyText.Text=StaticInfo.Profile.Coins.ToString();
		}
	}
	/// <summary>
	/// Opens the confirmation dialog for purchase id: its text is buyTwoTip[id], Yes and No call
	/// EZBuyYes and EZBuyNo on rmbEvent, and id is kept for BuySucceed.
	/// </summary>
	public void CreateBuyTipFrame(int id)
    {
        curBuyTipFrame = (GameObject)Instantiate(buyTipFrame);
        curBuyTipFrame.transform.parent = parent.transform;
        Transform curTipFrame = curBuyTipFrame.transform.GetChild(0);

        SpriteText buyTipFont = curTipFrame.FindChild("BuyTipLanguage").GetComponent<SpriteText>();
        buyTipFont.Text = buyTwoTip[id];

        UIButton buyYes = curTipFrame.FindChild("BuyYes").GetComponent<UIButton>();
        buyYes.scriptWithMethodToInvoke = rmbEvent;
        buyYes.methodToInvoke = "EZBuyYes";

        UIButton buyNo = curTipFrame.FindChild("BuyNo").GetComponent<UIButton>();
        buyNo.scriptWithMethodToInvoke = rmbEvent;
        buyNo.methodToInvoke = "EZBuyNo";

        selectBuyId = id;
    }
    public void DestroyBuyTipFrame()
    {
        Destroy(curBuyTipFrame);
        curBuyTipFrame = null;
    }
    /// <summary>
    /// Only one success frame at a time; further calls are ignored until DestroyBuySucceedFrame
    /// clears the reference.
    /// </summary>
    public void CreateBuySucceedFrame(int id)
    {
        if (curBuySucceedFrame == null)
        {
            curBuySucceedFrame = (GameObject)Instantiate(buySucceedFrame);
            curBuySucceedFrame.transform.position = new Vector3(0, 0, 5);
            curBuySucceedFrame.transform.parent = parent.transform;
            GameObject prop = curBuySucceedFrame.transform.FindChild("BuySucceedFrame").gameObject;

            UIButton propBtn = prop.GetComponent<UIButton>();
            propBtn.scriptWithMethodToInvoke = rmbEvent;
            propBtn.methodToInvoke = "EZBuySucceedFrame";
            // The prop sits 6 units above the frame's centre and 1 unit in front of it.
            GameObject propTemp = (GameObject)Instantiate(props[id]);
            propTemp.transform.position = prop.transform.position + new Vector3(0, 6, -1);
            propTemp.transform.parent = prop.transform;

            // Draws buyLevel[id] stars 3 units apart from levelPos[count]; e.g. id 0 has 3 stars
            // at x -3, 0 and 3 relative to the frame.
            for (int i = 0; i < buyLevel[id]; i++)
            {
                GameObject starTemp = (GameObject)Instantiate(star);
                starTemp.transform.position = prop.transform.position + new Vector3(levelPos[buyLevel[id]] + i * 3, -3.3f, -0.1f);
                starTemp.transform.parent = prop.transform;
            }

            SpriteText buySucceedFont = prop.transform.FindChild("BuySucceedFont").GetComponent<SpriteText>();
            buySucceedFont.Text = buyTip[id];
            if (StaticInfo.isEnglishEdition)
            {
                SpriteText buySucceedFont2 = prop.transform.FindChild("BuySucceedFont2").GetComponent<SpriteText>();
                buySucceedFont2.Text = "Deal";
            }
            sureBuyId = -1;
        }
    }
    public void DestroyBuySucceedFrame()
    {
        if (curBuySucceedFrame != null)
        {
            Destroy(curBuySucceedFrame);
            curBuySucceedFrame = null;
        }
    }
    /// <summary>
    /// Applies the reward for selectBuyId. Without a profile only the success frame appears. Ids 0
    /// to 3 give 70 rockets, 100000 coins, or a car unlock plus 15000 or 20000 coins, and the
    /// unlocks grey a slot by the same rule as Start. Any other id changes nothing and opens no
    /// frame, but still refreshes the coin label and saves.
    /// </summary>
    public void BuySucceed()
    {
        if (StaticInfo.Profile == null)
        {
            CreateBuySucceedFrame(selectBuyId);
            return;
        }
		switch(selectBuyId)
		{
        case 0://火箭喷射器
            StaticInfo.Profile.RocketEjectorCount += 70;
            CreateBuySucceedFrame(selectBuyId);
            break;
        case 1:
            StaticInfo.Profile.Coins += 100000;
            CreateBuySucceedFrame(selectBuyId);
            break;
        case 2:
            StaticInfo.Profile.HasBossCar = false;
            StaticInfo.Profile.Coins += 15000;
            if (isBoss)
                BuyFinish(0);
            else if (isGril)
                BuyFinish(3);
            else
                BuyFinish(2);
            CreateBuySucceedFrame(selectBuyId);
            break;
        case 3:
            StaticInfo.Profile.HasLadyCar = false;
            StaticInfo.Profile.Coins += 20000;
            if (isBoss)
                BuyFinish(3);
            else if (isGril)
                BuyFinish(0);
            else
                BuyFinish(3);
            CreateBuySucceedFrame(selectBuyId);
            break;
		}
		// Refresh and save after every case, so the label and the stored profile match the new
		// totals.
		ResetMoneyText();
		FileOperation.SaveProfile();	
	}
	/// <summary>
	/// Adds num to each of the six stone counts; the profile must exist.
	/// </summary>
	private void AddGem(int num)
	{
		StaticInfo.Profile.YellowStone+=num;
		StaticInfo.Profile.BlueStone+=num;
		StaticInfo.Profile.BlackStone+=num;
		StaticInfo.Profile.GreenStone+=num;
		StaticInfo.Profile.PurpleStone+=num;
		StaticInfo.Profile.RedStone+=num;
	}
	public bool GetIsBuyLevelMaxLady()
	{
		return isBuyLevelMaxLady;
	}
	public bool GetIsBuyLevelMaxBoss()
	{
		return isBuyLevelMaxBoss;
	}
	public bool GetIsBuyLevelMaxYellow()
	{
		return isBuyLevelMaxYellow;
	}
	/// <summary>
	/// Null when no guide created a finger.
	/// </summary>
	public GameObject GetCurFinger()
	{
		return curFinger;
	}

}
