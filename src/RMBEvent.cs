using UnityEngine;

/// <summary>
/// Recharge shop handlers, called by name: a pack's frame or buy button opens its buy tip, yes
/// buys the pack through PurchaseAgent, and only a successful purchase credits it.
/// </summary>
public class RMBEvent : MonoBehaviour {
	public RMBInit init;

	// Create audio
	private GameObject acObj;
	public AudioControlUI ac;

	/// <summary>
	/// Purchase index of each pack id (0 rocket, 1 coins, 2 Honor, 3 Emily).
	/// </summary>
	private string[] buyIndex = new string[] { "com.example.game.iap03", "com.example.game.iap02", "com.example.game.iap04", "com.example.game.iap05" };

	void Start () {
		acObj = GameObject.Find("AudioControlUI");
		if (acObj == null)
		{
			acObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/AudioControlUI"));
			acObj.name = "AudioControlUI";
			acObj.transform.position = new Vector3(0, 0, -10);
			DontDestroyOnLoad(acObj);
		}
		ac = acObj.GetComponent<AudioControlUI>();
		ac.Init("BMG2");
		ac.Play("BMG2");
	}

	void Update () {
		// Using key esc
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				EZReturn();
			}
		}
	}

	/// <summary>
	/// Goes back to the screen that opened the recharge shop: the garage when it was the last
	/// scene, otherwise level selection.
	/// </summary>
	private void EZReturn()
	{
		LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(leavePrefabs.curPrefabs);
		if (UISkip.lastScene == "CarGarage")
		{
			GameObject cgp = (GameObject)GameObject.Instantiate(leavePrefabs.carGaragePrefabs);
			cgp.name = "CarGaragePrefabs";
			leavePrefabs.curPrefabs = cgp;
			leavePrefabs.UIFixer(cgp);
		}
		else
		{
			GameObject slp = (GameObject)GameObject.Instantiate(leavePrefabs.selectLevelPrefabs);
			slp.name = "SelectLevelPrefabs";
			leavePrefabs.curPrefabs = slp;
			leavePrefabs.UIFixer(slp);
		}
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	// The shop button the buy-jump guide points at
	private void EZSkipShop()
	{
		LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(leavePrefabs.curPrefabs);

		GameObject shp = (GameObject)GameObject.Instantiate(leavePrefabs.shopPrefabs);
		shp.name = "ShopPrefabs";
		leavePrefabs.curPrefabs = shp;

		leavePrefabs.UIFixer(shp);
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	// The frame and the buy button of pack RMB_FrameN call EZBuyN
	private void EZBuy0()
	{
		CreateBuyTip(0);
	}
	private void EZBuy1()
	{
		CreateBuyTip(1);
	}
	private void EZBuy2()
	{
		CreateBuyTip(2);
	}
	private void EZBuy3()
	{
		CreateBuyTip(3);
	}

	/// <summary>
	/// Opens the buy tip of a pack; a character pack already bought (its button greyed) opens
	/// nothing. sureBuyId keeps the pack the open tip shows.
	/// </summary>
	private void CreateBuyTip(int id)
	{
		if (id == 2 && !StaticInfo.Profile.HasBossCar)
		{
			return;
		}
		if (id == 3 && !StaticInfo.Profile.HasLadyCar)
		{
			return;
		}
		// The guide finger has been followed
		if (init.GetCurFinger() != null)
		{
			Destroy(init.GetCurFinger());
		}
		init.DestroyBuyTipFrame();
		init.CreateBuyTipFrame(id);
		init.sureBuyId = id;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	// Buy tip yes: the purchase answers through BuyComplete
	private void EZBuyYes()
	{
		PurchaseAgent.Purchase(buyIndex[init.sureBuyId], BuyComplete);
		init.DestroyBuyTipFrame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// Only a successful purchase of the pack whose tip was confirmed credits it (BuySucceed credits,
	/// saves and shows the success frame); a failed or cancelled one credits nothing.
	/// </summary>
	private void BuyComplete(PurchaseAgent.PurchaseResult pr, string key)
	{
		if (pr == PurchaseAgent.PurchaseResult.SUCCESS)
		{
			if (init.sureBuyId != -1 && key == buyIndex[init.sureBuyId])
			{
				init.BuySucceed();
				ac.GetSource("Eff1").PlayOneShot(init.audioClip);
			}
		}
	}

	private void EZBuyNo()
	{
		init.DestroyBuyTipFrame();
		init.sureBuyId = -1;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	private void EZBuySucceedFrame()
	{
		init.DestroyBuySucceedFrame();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
}
