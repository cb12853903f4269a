/*
 * Shows a leaderboard built from the profile's RankList and handles its buttons. RankInit.Start
 * writes the player's latest distance into their entry, sorts by distance in descending order
 * through RankModel.CompareTo, adds a row, head and marker for each entry, pays a coin reward for
 * a top-three place while the matching profile flag is set, and saves the list back. Each frame
 * UpdateEverydayReward advances every entry by its GrowUpValue once the day of the month changes
 * and sets the static isClickEveryDay, which RankEvent.EZEveryDay consumes to grant a random coin
 * or gem reward. RankEvent receives the UI button callbacks by method name and swaps screen
 * prefabs through LeavePrefabs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
public class RankEvent:MonoBehaviour
{
	public RankInit init;
    private GameObject acObj;
    public AudioControlUI ac;

	/// <summary>
	/// Reuses the AudioControlUI object if one exists, otherwise creates it, names it so later Find
	/// calls locate it, and keeps it across scene loads; then starts the BMG2 track.
	/// </summary>
	void Start()
	{
        acObj = GameObject.Find("AudioControlUI");
        if (acObj == null)
        {
            acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
            acObj.name = "AudioControlUI";
            acObj.transform.position = new Vector3(0, 0, -10);
            DontDestroyOnLoad(acObj);
        }
        ac = acObj.GetComponent<AudioControlUI>();
        ac.Init("BMG2");
        ac.Play("BMG2");
	}
    private void Update()
    {
        //如果是在Android平台上运行，用户点击了返回键
        if (Application.platform == RuntimePlatform.Android && Input.GetKeyDown(KeyCode.Escape))
        {
            EZReturn();
        }
    }
	/// <summary>
	/// Replaces the current screen prefab with the car garage prefab and plays the Eff1 sound;
	/// EZInEndless uses the same swap steps.
	/// </summary>
	private void EZReturn()
	{
        LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(lp.curPrefabs);
        GameObject obj = (GameObject)Instantiate(lp.carGaragePrefabs);
        obj.name = "CarGaragePrefabs";
        lp.curPrefabs = obj;
        lp.UIFixer(obj);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	/// <summary>
	/// Grants the daily reward only while isClickEveryDay is set and clears it, so repeated clicks
	/// do nothing until UpdateEverydayReward sets it on a later day; the click sound plays either
	/// way.
	/// </summary>
	private void EZEveryDay()
	{
		if(RankInit.isClickEveryDay)
		{
			init.EveryDayReward(this);
			RankInit.isClickEveryDay=false;
		}
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZInEndless()
	{
		// Stores mode 2 in CoverEvent before switching to map selection.
		CoverEvent.modelType=2;
		LeavePrefabs lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
		Destroy(lp.curPrefabs);
		GameObject obj=(GameObject)Instantiate(lp.selectMapPrefabs);
		obj.name="SelectMapPrefabs";
		lp.curPrefabs=obj;
		lp.UIFixer(obj);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	private void EZRewardTip()
	{
		init.DestroyRewardTip();
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
}

public class RankInit : MonoBehaviour 
{
	public GameObject parent;
	public GameObject[] heads;
	public GameObject curPlayerRank;
	
	public RankEvent rankEvent;
	
	public static int listCount=50;
	public UIScrollList list;
	public GameObject myRank;
	public GameObject otherRank;
	private GameObject[] curRankFrame;
	
	public GameObject not;
	public GameObject up;
	public GameObject down;
	
	/// <summary>
	/// After Start assigns it, this is the same list object as the profile's RankList, so sorting
	/// and Num updates change the profile's data directly.
	/// </summary>
	private List<RankModel> rankModelList = new List<RankModel>();
	
	public GameObject rewardTip;
	private GameObject curRewardTip;
	
	public GameObject everyDayBtn;
	/// <summary>
	/// Set by UpdateEverydayReward and cleared by RankEvent.EZEveryDay; Update also uses it to tint
	/// the daily button.
	/// </summary>
	public static bool isClickEveryDay;
	public static int tomorrowDay;
	void Start () 
	{	
		SpriteText journey=curPlayerRank.transform.FindChild("JourneyFont").GetComponent<SpriteText>();
		SpriteText playerName=curPlayerRank.transform.FindChild("NameFont").GetComponent<SpriteText>();
		SpriteText playerNum=curPlayerRank.transform.FindChild("NumFont").GetComponent<SpriteText>();
		if(StaticInfo.Profile!=null)
		{
			rankModelList=StaticInfo.Profile.RankList;
			for(int i=0;i<rankModelList.Count;i++)
			{
				if(rankModelList[i].IsPlayer)
				{
					// The player's entry takes the current distance before sorting, so their place
					// reflects it.
					rankModelList[i].Journey=StaticInfo.Profile.playerDistance;
					playerName.Text=rankModelList[i].Name;
					journey.Text=rankModelList[i].Journey.ToString();
				}
			}
			rankModelList.Sort();
		}
		// With no profile the list stays empty.
		curRankFrame=new GameObject[rankModelList.Count];
		int playerGetNum=0;
		
		if(StaticInfo.Profile!=null)
		{
			for(int i=0;i<rankModelList.Count;i++)
			{
				UIListItem frameTemp=null;
				if(rankModelList[i].IsPlayer)
				{
					frameTemp=list.CreateItem(myRank);
					playerGetNum=i+1;
					playerNum.Text=playerGetNum.ToString();
					// Place 1 gives 5000 coins, place 2 gives 3000 and place 3 gives 2000, each
					// only while its profile flag is set; the flag is cleared and saved at once so
					// the reward is paid a single time.
					if(i==0)
					{
						if(StaticInfo.Profile.isRankFirstReward)
						{
							StaticInfo.Profile.Coins+=5000;
							StaticInfo.Profile.isRankFirstReward=false;
							FileOperation.SaveProfile();
							CreateRankReward(5000);
						}
					}
					else if(i==1)
					{
						if(StaticInfo.Profile.isRankSecondReward)
						{
							StaticInfo.Profile.Coins+=3000;
							StaticInfo.Profile.isRankSecondReward=false;
							FileOperation.SaveProfile();
							CreateRankReward(3000);
						}
					}
					else if(i==2 && StaticInfo.Profile.isRankThirdlyReward)
					{
						StaticInfo.Profile.Coins+=2000;
						StaticInfo.Profile.isRankThirdlyReward=false;
						FileOperation.SaveProfile();
						CreateRankReward(2000);
					}
				}
				else
					frameTemp=list.CreateItem(otherRank);
				// Appending the index gives each row a distinct name.
				frameTemp.name+=i;
				curRankFrame[i]=frameTemp.gameObject;
				Transform tempFrame=frameTemp.gameObject.transform;
				
				SpriteText journeyTemp=tempFrame.FindChild("JourneyFont").GetComponent<SpriteText>();
				SpriteText nameTemp=tempFrame.FindChild("NameFont").GetComponent<SpriteText>();
				SpriteText numTemp=tempFrame.FindChild("NumFont").GetComponent<SpriteText>();
				nameTemp.Text=rankModelList[i].Name;
				journeyTemp.Text=rankModelList[i].Journey.ToString();
				// Num holds the 1-based place after sorting.
				rankModelList[i].Num=i+1;
				numTemp.Text=(i+1).ToString();
				GameObject head=null;
				// PhotoId 100 selects the last head prefab; other ids are 1-based, e.g. 1 uses
				// heads[0].
				if(rankModelList[i].PhotoId==100)
				{
					head=(GameObject)Instantiate(heads[heads.Length-1]);
				}
				else
				{
					head=(GameObject)Instantiate(heads[rankModelList[i].PhotoId-1]);
				}
				head.transform.position=curRankFrame[i].transform.position+new Vector3(-19f,0.2f,-1f);
				head.transform.parent=curRankFrame[i].transform;
				head.transform.localScale=new Vector3(1f,1f,1f);
				GameObject nott=(GameObject)Instantiate(not);
				nott.transform.position=curRankFrame[i].transform.position+new Vector3(23f,0,-1);
				nott.transform.parent=curRankFrame[i].transform;
			}
			StaticInfo.Profile.RankList=rankModelList;
			FileOperation.SaveProfile();
		}
        UpdateEverydayReward();
    	Resources.UnloadUnusedAssets();
	}
	void Update () 
	{
		UpdateEverydayReward();
		if(isClickEveryDay)
		{
			everyDayBtn.renderer.material.color=new Color(1f,1f,1f,1f);
		}
		else
		{
			everyDayBtn.renderer.material.color=new Color(0.5f,0.5f,0.5f,1f);
		}
	}
	public void UpdateEverydayReward()
	{
		if(StaticInfo.Profile!=null)
		{
			// Compares day-of-month only; across a month change today is lifted by rankDay so
			// the difference stays positive, e.g. stored 30, today 2 gives day 2. The day is the
			// leaderboard's own; the draw's TomorrowDay holds its next reset day.
			int rankDay=StaticInfo.Profile.RankDay;
			DateTime dt=DateTime.Now;
			int today=dt.Day;
			int day=0;
			if(rankDay>today)
			{
				today=today+rankDay;
				day=today-rankDay;
			}
			else{
				day=today-rankDay;
			}
			// The same day gives 0 and does nothing; because Update calls this every frame,
			// storing today's day in RankDay limits the growth and save to once per new day.
			if(day >= 1)
			{
				// This also grows the player's entry, but Start overwrites the player's Journey
				// with playerDistance on the next load.
				for(int i=0;i<StaticInfo.Profile.RankList.Count;i++)
				{
					StaticInfo.Profile.RankList[i].UpdateJourney();
				}
				isClickEveryDay=true;
				StaticInfo.Profile.RankDay=dt.Day;
				FileOperation.SaveProfile();
			}
		}
	}
	/// <summary>
	/// Shows at most one reward tip, with the gem icon hidden so only coins appear. Clicking it
	/// calls EZRewardTip on rankEvent, which closes the tip through DestroyRewardTip on its init.
	/// </summary>
	public void CreateRankReward(int money)
	{
		if(curRewardTip==null)
		{
			curRewardTip=(GameObject)Instantiate(rewardTip);
			curRewardTip.transform.position=new Vector3(0,0,5);
			curRewardTip.transform.parent=parent.transform;
			GameObject co=curRewardTip.transform.FindChild("Ranking_RewardTip").gameObject;
			SpriteText ss=co.transform.FindChild("RewardFont").GetComponent<SpriteText>();
			co.transform.FindChild("Ranking_Gem").gameObject.SetActiveRecursively(false);
			ss.Text="金币+"+money.ToString();
			UIButton ui=curRewardTip.GetComponent<UIButton>();
			ui.scriptWithMethodToInvoke=rankEvent;
			ui.methodToInvoke="EZRewardTip";
		}
	}
	/// <summary>
	/// Creates a new tip whose button calls EZRewardTip on re; Random.Range with int bounds
	/// excludes the upper one, so rand is 0 to 3.
	/// </summary>
	public void EveryDayReward(MonoBehaviour re)
	{
		curRewardTip=(GameObject)Instantiate(rewardTip);
		curRewardTip.transform.position=new Vector3(0,0,5);
		curRewardTip.transform.parent=parent.transform;
		GameObject co=curRewardTip.transform.FindChild("Ranking_RewardTip").gameObject;
		SpriteText ss=co.transform.FindChild("RewardFont").GetComponent<SpriteText>();
		
		UIButton ui=curRewardTip.GetComponent<UIButton>();
		ui.scriptWithMethodToInvoke=re;
		ui.methodToInvoke="EZRewardTip";
		int rand=UnityEngine.Random.Range(0,4);
		
		// Even rolls, 0 or 2, give 235 coins and hide the gem icon.
		if(rand%2==0)
		{
			if(StaticInfo.Profile!=null)
			{
				StaticInfo.Profile.Coins+=235;
			}
			ss.Text="金币+235";
			co.transform.FindChild("Ranking_Gem").gameObject.SetActiveRecursively(false);
		}
		else
		{
			// In this branch rand is 1 or 3, giving one red stone for 1 or one black stone for 3.
			// Without a profile nothing is added and the text is not set here; the money icon is
			// hidden either way.
			if(StaticInfo.Profile!=null)
			{
				if(rand==0)
				{
					StaticInfo.Profile.GreenStone+=1;
					ss.Text="绿宝石x1";
				}
				else if(rand==1)
				{
					StaticInfo.Profile.RedStone+=1;
					ss.Text="红宝石x1";
				}
				else if(rand==2)
				{
					StaticInfo.Profile.BlueStone+=1;
					ss.Text="蓝宝石x1";
				}
				else if(rand==3)
				{
					StaticInfo.Profile.BlackStone+=1;
					ss.Text="黑宝石x1";
				}
			}
			co.transform.FindChild("Ranking_Money").gameObject.SetActiveRecursively(false);
		}
		FileOperation.SaveProfile();
	}
	public void DestroyRewardTip()
	{
		Destroy(curRewardTip);
		curRewardTip=null;
	}
}
[Serializable]
public class RankModel:IComparable<RankModel>
{
	public RankModel()
	{
	}
	public int Journey{
		get;
		set;
	}
	/// <summary>
	/// Distance added to Journey by UpdateJourney on each new day.
	/// </summary>
	public int GrowUpValue{
		get;
		set;
	}
	public string Name{
		get;
		set;
	}
	public int PhotoId{
		get;
		set;
	}
	public bool IsPlayer{
		get;
		set;
	}
	public int CarIndex{
		get;
		set;
	}
	public int Num{
		get;
		set;
	}
	public void UpdateJourney()
	{
		Journey+=GrowUpValue;
	}
	/// <summary>
	/// Compares other to this, so a larger Journey sorts first: with A at 500 and B at 300,
	/// A.CompareTo(B) is 300.CompareTo(500), which is below zero, so A goes ahead.
	/// </summary>
	public int CompareTo(RankModel other)
	{
		return other.Journey.CompareTo(this.Journey);
	}
}
