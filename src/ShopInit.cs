/*
 * Builds the shop screen and the pop-ups that go with it. Start creates one list strip per entry
 * in photos, filling each strip from the parallel six-entry arrays by the same index: price,
 * description and star count. Start also routes each strip's taps and buy-button taps to shopEvent
 * as numbered method names, and can attach a single guide finger. It then greys out entries the
 * profile already reflects and shows the coin balance. The remaining public methods create or
 * destroy the purchase-confirmation tip and the not-enough-coins tip on demand, and regrey an
 * entry after a purchase.
 */
using UnityEngine;

public class ShopInit : MonoBehaviour {
    public GameObject parent;
    public UIScrollList list;
    public GameObject frame;
    public GameObject fraemEN;
    public GameObject notMoneyTip;
    private GameObject curNotMoneyTip;
    private GameObject[] curBuyBtn;
    public GameObject buyingTip;
    private GameObject curBuyingTip;
    public GameObject star;
    public GameObject finger;
    private GameObject curFinger;
    public GameObject[] photos;
    public SpriteText moneyText;
    /// <summary>
    /// Start offsets indexed by star count, so a row of stars spaced 3 apart ends up centred: for 4
    /// stars it starts at -4.5, giving -4.5, -1.5, 1.5, 4.5, and for 1 star it gives a single star
    /// at 0.
    /// </summary>
    private float[] levelPos = new float[6]{0, 0, -1.5f, -3, -4.5f, -6};
    private string[] buyTip = new string[6]{"二段跳跃","飞行冷却减5秒","随机宝石x1","获得全部宝石各x1","解锁人物Honor","解锁新人物Emily"};
    private string[] buyTipEN = new string[6]{"Long Jump", "5s Less CD", "Random Diamond *1", "Every kind of diamond", "Unlock Honor", "Unlock Emily"};
    /// <summary>
    /// Entry i in buyMoney, buyTip, buyTipEN and buyLevel, and in curBuyBtn, describes the same
    /// item as photos[i], so the orders must stay aligned.
    /// </summary>
    public int[] buyMoney = new int[6] { 4000, 3500, 500, 3000, 50000, 97000 };
    private int[] buyLevel = new int[6] { 4, 3, 1, 2, 5, 5 };

    public ShopEvent shopEvent;
    public int sureBuyId;
    
    void Start() {
        if (StaticInfo.isEnglishEdition) {
            // Swaps the whole description array, so everything that reads buyTip later shows the
            // English text.
            buyTip = buyTipEN;
        }

        curBuyBtn = new GameObject[7];
        sureBuyId=-1;
        UIListItem item=null;

        for (int i = 0; i < photos.Length; i++){

            // Create a strip
            if (StaticInfo.isEnglishEdition)
            {
                item = list.CreateItem(fraemEN);
            }
            else {
                item = list.CreateItem(frame);
            }
            item.scriptWithMethodToInvoke = shopEvent;
            // Strip i calls EZClick0, EZClick1 and so on. The buy button calls EZBtn0 and so on.
            // shopEvent needs a method for each index.
            item.methodToInvoke = "EZClick" + i;
            if (StaticInfo.isGuideBuyJump && i == 0)
            {
                // CreateGuideFinger only creates a finger if none exists yet. If both guide flags
                // are set, item 0 gets the finger, while the call for item 1 does nothing but
                // still clears its flag.
                CreateGuideFinger(item.gameObject,new Vector3(2f,-14f,-7.5f));
                StaticInfo.isGuideBuyJump = false;
            }

            if (StaticInfo.isGuideBuyFly && i == 1)
            {
                CreateGuideFinger(item.gameObject, new Vector3(2f, -14f, -7.5f));
                StaticInfo.isGuideBuyFly = false;
            }

            // Add text to the strip
            SpriteText moneyFont = item.gameObject.transform.FindChild("BuyMoneyFont").GetComponent<SpriteText>();
            moneyFont.Text = buyMoney[i].ToString();
            SpriteText tipFont = item.gameObject.transform.FindChild("BuyTipFont").GetComponent<SpriteText>();
            if(StaticInfo.isEnglishEdition){
                // English text is drawn smaller, at size 2.
                tipFont.SetCharacterSize(2f);
            }
            tipFont.Text = buyTip[i];

            // Stored per index so BuyFinish can grey out this button later.
            curBuyBtn[i] = item.gameObject.transform.FindChild("Shop_Buy").gameObject;
            UIButton btn = curBuyBtn[i].GetComponent<UIButton>();
            btn.scriptWithMethodToInvoke = shopEvent;
            btn.methodToInvoke = "EZBtn" + i;

            // Create a photo
            GameObject photo = (GameObject)GameObject.Instantiate(photos[i]);
            photo.transform.position = item.transform.position + new Vector3(0, 6, -1);
            photo.transform.parent = item.transform;

            //create level star
            for (int j = 0; j < buyLevel[i]; j++)
            {
                GameObject curStar = (GameObject)GameObject.Instantiate(star);
                // For buyLevel 5 the x offsets are -6, -3, 0, 3, 6, centred on the strip.
                curStar.transform.position = item.transform.position + new Vector3(levelPos[buyLevel[i]] + j * 3, -3.3f, -1);
                curStar.transform.parent = item.transform;
            }
        }

        // The whole greying pass is skipped when no profile is loaded, so every button then keeps
        // its normal colour.
        if (StaticInfo.Profile != null)
        {
            if (StaticInfo.Profile.isOpenDoubleJump)
            {
                BuyFinish(0);
            }
            if (StaticInfo.Profile.isFlyTimeSubCD)
            {
                BuyFinish(1);
            }
            if (!StaticInfo.Profile.HasBossCar)
            {
                BuyFinish(4);
            }
            if (!StaticInfo.Profile.HasLadyCar)
            {
                BuyFinish(5);
            }
        }
        
        UpdateMoneyFont();
    }
    
    // Buy something finished
    public void BuyFinish(int id) {
        // Only changes the button's material colour to half grey. Nothing here disables the
        // button. The id must be an index Start already filled in curBuyBtn.
        curBuyBtn[id].renderer.material.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }

    // Guide tip
    public void CreateGuideFinger(GameObject parent,Vector3 pos) {
        // At most one finger exists while curFinger is alive. Later calls are no-ops until it is
        // destroyed.
        if (curFinger == null)
        {
            curFinger = (GameObject)GameObject.Instantiate(finger);
            BoxCollider boxCollider = curFinger.GetComponent<BoxCollider>();
            // Widens the finger's collider to 200 by 100.
            boxCollider.size = new Vector3(200,100,0);
            curFinger.transform.position = parent.transform.position + pos;
            curFinger.transform.parent = parent.transform;

            GameObject buyBtn = parent.transform.FindChild("Shop_Buy").gameObject;
            Vector3 tempPos = buyBtn.transform.position;
            // Moves the strip's buy button to z 13 and keeps its x and y.
            tempPos.z = 13;
            buyBtn.transform.position = tempPos;
        }
    }

    void Update() {

    }
    
    // Update the money
    public void UpdateMoneyFont() {
        // With no profile loaded, the previous text stays as it is.
        if (StaticInfo.Profile != null)
        {
            moneyText.Text = StaticInfo.Profile.Coins.ToString();
        }
    }

    public void CreateBuyingTip(int id) {
        // Unlike NotMoneyTip, there is no check for an existing tip. Each call instantiates a new
        // one, and curBuyingTip refers to the latest.
        curBuyingTip = (GameObject)GameObject.Instantiate(buyingTip);
        curBuyingTip.transform.position = new Vector3(0,0,10);
        curBuyingTip.transform.parent = parent.transform;
        GameObject curFrame = curBuyingTip.transform.FindChild("Shop_JFDFrame").gameObject;

        SpriteText tipFont = curFrame.transform.FindChild("BuyTipFont").GetComponent<SpriteText>();
        if (StaticInfo.isEnglishEdition) {
            // Entries 2 and 3 have the longest English descriptions, so they get tighter spacing
            // and a smaller size to fit the frame.
            if (id == 2)
            {
                tipFont.characterSpacing = 0.9f;
                tipFont.SetCharacterSize(1.9f);
            }
            else if (id == 3)
            {
                tipFont.characterSpacing = 0.85f;
                tipFont.SetCharacterSize(1.7f);
            }
        }
        tipFont.Text = buyTip[id];

        // Create a photo
        GameObject photo = (GameObject)GameObject.Instantiate(photos[id]);
        photo.transform.position = curFrame.transform.position + new Vector3(0, 6, -0.1f);
        photo.transform.parent = curFrame.transform;

        // Create level star
        for (int j = 0; j < buyLevel[id]; j++)
        {
            GameObject curStar = (GameObject)GameObject.Instantiate(star);
            curStar.transform.position = curFrame.transform.position + new Vector3(levelPos[buyLevel[id]] + j * 3, -3.5f, -0.1f);
            curStar.transform.parent = curFrame.transform;
        }

        // Init Buy button
        UIButton btn = curFrame.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = shopEvent;
        btn.methodToInvoke = "EZClickBuying";
        // Clears any earlier confirmed choice each time a new confirmation tip is opened.
        sureBuyId = -1;
    }

    // Create notMoneyTip
    public void NotMoneyTip() {
        // The tip is created only once. Later calls keep the existing one until DestroyNotMoneyTip
        // clears curNotMoneyTip.
        if (curNotMoneyTip == null)
        {
            curNotMoneyTip = (GameObject)GameObject.Instantiate(notMoneyTip);
            curNotMoneyTip.transform.position = new Vector3(0, 0, 10);
            curNotMoneyTip.transform.parent = parent.transform;

            GameObject curFrame = curNotMoneyTip.transform.FindChild("Select_BuyTip").gameObject;

            // Set Text tip
            GameObject group = curFrame.transform.FindChild("Select_BuyLanguage").gameObject;
            SpriteText text = group.GetComponent<SpriteText>();
            if(StaticInfo.isEnglishEdition){
                text.SetCharacterSize(2f);
                text.Text = "Not much coins available now, would you like to buy more?";
            }else {
                text.Text = "金币不足是否进入商城购买？";
            }

            // Init buy button
            GameObject yes = curFrame.transform.FindChild("Select_Yes").gameObject;
            UIButton btnYes = yes.GetComponent<UIButton>();
            btnYes.scriptWithMethodToInvoke = shopEvent;
            btnYes.methodToInvoke = "EZBuyYes";

            // Init no button
            GameObject no = curFrame.transform.FindChild("Select_No").gameObject;
            UIButton btnNo = no.GetComponent<UIButton>();
            btnNo.scriptWithMethodToInvoke = shopEvent;
            btnNo.methodToInvoke = "EZBuyNo";
        }
    }

    // Destroy notMoneyTip
    public void DestroyNotMoneyTip() {
        if(curNotMoneyTip!=null){
            DestroyObject(curNotMoneyTip);
            // Clearing the reference lets NotMoneyTip build a fresh tip next time.
            curNotMoneyTip = null;
        }
    }

    // Destroy buyingTip
    public void DestroyBuyingTip() {
        DestroyObject(curBuyingTip);
        curBuyingTip = null;
    }

    /// <summary>
    /// Returns null when no guide finger has been created.
    /// </summary>
    public GameObject GetCurFinger() {
        return curFinger;
    }
}
