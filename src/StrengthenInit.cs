using UnityEngine;

/// <summary>
/// Upgrade screen: the four attributes of the car SelectPlayerInit.curSelectStrengthenCar
/// (0 jet device, 1 nitro recovery, 2 engine, 3 HP), each shown with its level and the price of
/// its next level.
/// </summary>
public class StrengthenInit : MonoBehaviour {
	public GameObject parent;
	// 0 upgrade done, 1 upgrade refused
	public AudioClip[] audioClips;
	// The four upgrade buttons in attribute order; child 0 of each is the price text
	public GameObject[] updateBtns;
	// The four level texts in attribute order
	public SpriteText[] levelTexts;
	public SpriteText moneyText;

	/// <summary>
	/// levels[car, attribute]; it is the profile's StrengthenLevels array itself, so a raise here is
	/// what the profile saves.
	/// </summary>
	public static int[,] levels;
	/// <summary>
	/// levelMoney[attribute, level] is the price of going up from that level; a level equal to the
	/// row length (5) is the top.
	/// </summary>
	public static int[,] levelMoney = new int[4, 5] {
		{ 2000, 4000, 8000, 16000, 32000 },
		{ 1000, 2000, 4000, 8000, 16000 },
		{ 1500, 3000, 6000, 12000, 24000 },
		{ 1200, 2400, 4800, 9600, 19200 }
	};

	// Awake, so that StrengthenGuide's Start already reads the profile's levels
	void Awake () {
		levels = StaticInfo.Profile.StrengthenLevels;
	}

	void Start () {
		for (int i = 0; i < 4; i++)
		{
			UpdateAttributeFont(i);
		}
		UpdateMoneyFont();
	}

	/// <summary>
	/// Raises the attribute of the selected car by one level, paying its price from the coins, and
	/// saves; false when it is at the top level or the coins are too few.
	/// </summary>
	public bool UpdateAttribute(int attribute)
	{
		int car = SelectPlayerInit.curSelectStrengthenCar;
		int curLevel = levels[car, attribute];
		if (curLevel >= levelMoney.GetLength(1))
		{
			return false;
		}
		if (StaticInfo.Profile.Coins < levelMoney[attribute, curLevel])
		{
			return false;
		}
		StaticInfo.Profile.Coins -= levelMoney[attribute, curLevel];
		levels[car, attribute]++;
		FileOperation.SaveProfile();

		UpdateAttributeFont(attribute);
		UpdateMoneyFont();
		return true;
	}

	// Level and next price of one attribute
	private void UpdateAttributeFont(int attribute)
	{
		int curLevel = levels[SelectPlayerInit.curSelectStrengthenCar, attribute];
		levelTexts[attribute].Text = curLevel.ToString();
		SpriteText price = updateBtns[attribute].transform.GetChild(0).GetComponent<SpriteText>();
		if (curLevel >= levelMoney.GetLength(1))
		{
			price.Text = "MAX";
		}
		else
		{
			price.Text = levelMoney[attribute, curLevel].ToString();
		}
	}

	// Update the money
	private void UpdateMoneyFont()
	{
		moneyText.Text = StaticInfo.Profile.Coins.ToString();
	}
}
