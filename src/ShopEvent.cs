using UnityEngine;

/// <summary>
/// Item shop handlers, called by name by the buttons ShopInit wires: a row opens its buying tip, a
/// tap on the tip buys the row with coins, too few coins opens the not-enough-money tip.
/// </summary>
public class ShopEvent : MonoBehaviour {
	public ShopInit init;

	// Create audio
	private GameObject acObj;
	public AudioControlUI ac;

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
	/// Goes back to the screen that opened the shop: the garage when it was the last scene,
	/// otherwise level selection.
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

	// A tap on a row
	private void EZClick0()
	{
		OpenBuyingTip(0);
	}
	private void EZClick1()
	{
		OpenBuyingTip(1);
	}
	private void EZClick2()
	{
		OpenBuyingTip(2);
	}
	private void EZClick3()
	{
		OpenBuyingTip(3);
	}
	private void EZClick4()
	{
		OpenBuyingTip(4);
	}
	private void EZClick5()
	{
		OpenBuyingTip(5);
	}

	// A tap on a row's buy button
	private void EZBtn0()
	{
		OpenBuyingTip(0);
	}
	private void EZBtn1()
	{
		OpenBuyingTip(1);
	}
	private void EZBtn2()
	{
		OpenBuyingTip(2);
	}
	private void EZBtn3()
	{
		OpenBuyingTip(3);
	}
	private void EZBtn4()
	{
		OpenBuyingTip(4);
	}
	private void EZBtn5()
	{
		OpenBuyingTip(5);
	}

	/// <summary>
	/// Opens the buying tip of a row not bought yet; sureBuyId keeps the row the open tip shows.
	/// </summary>
	private void OpenBuyingTip(int id)
	{
		if (IsBought(id))
		{
			return;
		}
		// The guide finger has been followed
		if (init.GetCurFinger() != null)
		{
			Destroy(init.GetCurFinger());
		}
		init.DestroyBuyingTip();
		init.CreateBuyingTip(id);
		init.sureBuyId = id;
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// A tap on the buying tip buys its row: pays buyMoney, grants the row, greys a row that can be
	/// bought only once and saves; too few coins opens the not-enough-money tip.
	/// </summary>
	private void EZClickBuying()
	{
		int id = init.sureBuyId;
		init.DestroyBuyingTip();
		init.sureBuyId = -1;
		if (IsBought(id))
		{
			return;
		}
		if (StaticInfo.Profile.Coins < init.buyMoney[id])
		{
			init.NotMoneyTip();
			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
			return;
		}
		StaticInfo.Profile.Coins -= init.buyMoney[id];
		switch (id)
		{
		case 0://二段跳跃
			StaticInfo.Profile.isOpenDoubleJump = true;
			init.BuyFinish(id);
			break;
		case 1://飞行冷却减5秒
			StaticInfo.Profile.isFlyTimeSubCD = true;
			init.BuyFinish(id);
			break;
		case 2://随机宝石x1
			AddRandomGem();
			break;
		case 3://全部宝石各x1
			StaticInfo.Profile.GreenStone++;
			StaticInfo.Profile.RedStone++;
			StaticInfo.Profile.BlueStone++;
			StaticInfo.Profile.BlackStone++;
			StaticInfo.Profile.PurpleStone++;
			StaticInfo.Profile.YellowStone++;
			break;
		case 4://Honor
			StaticInfo.Profile.HasBossCar = false;
			init.BuyFinish(id);
			break;
		case 5://Emily
			StaticInfo.Profile.HasLadyCar = false;
			init.BuyFinish(id);
			break;
		}
		init.UpdateMoneyFont();
		FileOperation.SaveProfile();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	/// <summary>
	/// Rows 0, 1, 4 and 5 are bought once (the same flags ShopInit greys them by); the gems are
	/// bought again and again.
	/// </summary>
	private bool IsBought(int id)
	{
		if (id == 0)
		{
			return StaticInfo.Profile.isOpenDoubleJump;
		}
		else if (id == 1)
		{
			return StaticInfo.Profile.isFlyTimeSubCD;
		}
		else if (id == 4)
		{
			return !StaticInfo.Profile.HasBossCar;
		}
		else if (id == 5)
		{
			return !StaticInfo.Profile.HasLadyCar;
		}
		return false;
	}

	// One gem of a random kind, in the draw's gem order (green, red, blue, black, purple, yellow)
	private void AddRandomGem()
	{
		int gemId = Random.Range(0, 6);
		if (gemId == 0)
		{
			StaticInfo.Profile.GreenStone++;
		}
		else if (gemId == 1)
		{
			StaticInfo.Profile.RedStone++;
		}
		else if (gemId == 2)
		{
			StaticInfo.Profile.BlueStone++;
		}
		else if (gemId == 3)
		{
			StaticInfo.Profile.BlackStone++;
		}
		else if (gemId == 4)
		{
			StaticInfo.Profile.PurpleStone++;
		}
		else
		{
			StaticInfo.Profile.YellowStone++;
		}
	}

	// Not enough money: yes goes to the recharge shop, whose return follows the same lastScene
	private void EZBuyYes()
	{
		LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(leavePrefabs.curPrefabs);

		GameObject rmbp = (GameObject)GameObject.Instantiate(leavePrefabs.RMBPrefabs);
		rmbp.name = "RMBPrefabs";
		leavePrefabs.curPrefabs = rmbp;

		leavePrefabs.UIFixer(rmbp);
		init.DestroyNotMoneyTip();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}

	private void EZBuyNo()
	{
		init.DestroyNotMoneyTip();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
}
