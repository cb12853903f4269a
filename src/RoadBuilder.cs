/*
 * Lays the track for a run that advances along x: each segment prefab is snapped to the previous
 * segment's EndPos and then filled with item pickups, hazards and queued UI cues. Update calls
 * Init once StaticInfo holds a player and a level. After that it lays one new segment whenever the
 * player passes a trigger segment, and GC_GameObj drops what lies far behind. Fixed levels lay
 * lv.Roads in order through BuildRoad, while random levels draw file names with RandomKey and
 * CheckStraight, which share streak, gold and level counters, and build them with BuildRandomRoad.
 * Prefabs come from the preList cache, which PreloadObj warms a frame ahead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class RoadBuilder : MonoBehaviour {
	
	/// <summary>
	/// When true, both build paths swap item prefabs other than Items_01 and Items_08 for Items_08.
	/// </summary>
	private bool IsSmallVersion;
	
	
	/// <summary>
	/// Queued cues, each fired once when the player's x reaches PosX; Update skips entries whose
	/// HasTriggered is set.
	/// </summary>
	public List<BirdEventModel> BirdEventList = new List<BirdEventModel>();
	/// <summary>
	/// Evaluate below 100 shows a rating, and 100 marks a fly-button cue; GC_GameObj prunes
	/// triggered entries.
	/// </summary>
	public List<EvaluateModel> EvaluateList = new List<EvaluateModel>(); 
	/// <summary>
	/// Prefab cache keyed by Resources path, filled by GetPreObj at once or by LoadObj a frame
	/// later.
	/// </summary>
	private Dictionary <string,GameObject> preList = new Dictionary<string,GameObject>() ;
	/// <summary>
	/// Random-level pools, split from lv.Roads by IsSafe in Init.
	/// </summary>
	private List<RoadModel> SafeRoad = new List<RoadModel>() ;
	private List<RoadModel> DanRoad = new List<RoadModel>() ;
	/// <summary>
	/// Live segments, oldest first; the last entry is where the next segment attaches.
	/// </summary>
	public List<GameObject> RoadList = new List<GameObject>() ; 
	/// <summary>
	/// Hazards spawned ahead of the player, destroyed once they are far enough behind.
	/// </summary>
	private List<GameObject> DestroyObjList = new List<GameObject>() ;
	private List<GameObject> ScenesList = new List<GameObject>() ;
	private List<GameObject> ItemList = new List<GameObject>() ;
	/// <summary>
	/// File of the next random segment; while RandomKey runs from Update it still names the segment
	/// just built.
	/// </summary>
	private string NextRoadName = string.Empty ; 
	
    public GameObject GoldPoint;
    public GameObject GoldEFFPoint; 
	public GameUIData GameUI;
	public GuideGame GG;
    public GameObject UFOPoint;
    public GameObject LongJuanFengpre ;
	private LevelModel lv;
	public GameObject player;
	public GameObject feng;
	/// <summary>
	/// Frames since the last random-trap roll; CreateYunshi_R resets it.
	/// </summary>
	int trapFrameCount = 0;
	
	public delegate void ArriveEventHandler(float posX);
	public event ArriveEventHandler OnArrive;
	
	public delegate void NewMissionEventHandler();
	public event NewMissionEventHandler NewMission;
	
	

	/// <summary>
	/// Segments built so far in either mode; for fixed levels it is also the index of the next
	/// lv.Roads entry.
	/// </summary>
	public int RoadCount;
	private bool HasInit;
	public GameObject PreEndBuilding;
	//当前玩家控制器
	private CarControl car;
	
	
	/// <summary>
	/// Lengths of the current run of straight and of non-straight picks, checked against
	/// lv.MaxStraight and lv.MaxSlope.
	/// </summary>
	private int StraightCount = 0;
	private int SlopeCount = 0;
	
	/// <summary>
	/// Percent bonuses added to the danger and trap rolls; Init copies the level values and
	/// RandomKey later rescales them.
	/// </summary>
	private float DanUp = 0f;
	private float TrapUp = 0f;
	/// <summary>
	/// True during a gold stretch: only safe roads are drawn, trap and UFO attacks are skipped, and
	/// GoldCount counts accepted picks up to lv.GoldLength.
	/// </summary>
	private bool IsGold = false;
	private int GoldCount = 0;
	/// <summary>
	/// Raised at the end of each gold stretch; it scales the item odds and gates the repeat rule in
	/// RandomKey.
	/// </summary>
	public int infiniteLevel = 0;
	
	private bool isSafeLast = false;
	private bool isStraight = false;
	
	#region CreateRoad
	/// <summary>
	/// Item prefab paths by index; index 6 holds Items_08 and index 7 holds Items_07.
	/// </summary>
	private string[] ItemPreList = {"Items/MDL_Items_01",
		"Items/MDL_Items_02",
		"Items/MDL_Items_03",
		"Items/MDL_Items_04",
		"Items/MDL_Items_05",
		"Items/MDL_Items_06",
		"Items/MDL_Items_08",
		"Items/MDL_Items_07" };
	/// <summary>
	/// Number of segments kept alive; it also scales the cleanup distances and picks the trigger
	/// segment in Update.
	/// </summary>
	private int Count = 6;
	#endregion
	
	void Start () 
    {
	
	}
	
	/// <summary>
	/// Runs once, from Update. It hooks car hurt events and spawns LongJuanFengpre at x -40 or -20
	/// depending on its tag, with follow settings from the level. Then it lays the opening
	/// segments: Count random draws plus a preloaded next key, or the first Count fixed roads.
	/// Example: a fixed level with 4 roads clamps Count to 4, builds all of them and preloads
	/// nothing; with 10 roads it builds indices 0 to 5 and preloads index 6.
	/// </summary>
	void Init()
	{
		
		lv = StaticInfo.CurrentLevel;
		
		HasInit = true;
		player = StaticInfo.Player;
		car = player.GetComponentInChildren<CarControl>();
		car.CarHurt += new CarControl.CarHurtEventHandler(c_CarHurt);
		if (lv.LongJuanFeng)
		{
			feng = Instantiate(LongJuanFengpre) as GameObject;
			if(feng.tag == "DaBaiSha")
			{
				feng.transform.position = new Vector3(-40,0,0);
			}
			else
			{
				feng.transform.position = new Vector3(-20,0,0);
			}
			
			LongJunFeng cs = feng.GetComponent<LongJunFeng>();
			cs.player = player;
			cs.maxSpeed = lv.FengMax;
			cs.offset = lv.FengOffset;
		}
		if(lv.IsRandom)
		{
			DanUp = lv.DanUp;  
			TrapUp = lv.TrapUp;
			foreach (var road in lv.Roads) {
				if(road.IsSafe)
				{
					SafeRoad.Add(road);
				}else{
					DanRoad.Add(road);
				}
			}
			
			for (int i = 0; i < Count; i++) {
				string key = RandomKey();
				BuildRandomRoad(key);
			}
			NextRoadName = RandomKey();
			PreloadObj(NextRoadName);
		}
		else
		{
			Count = lv.Roads.Count > Count ? Count : lv.Roads.Count;
			for(int i = 0 ; i < Count ; i ++)
			{
				BuildRoad(lv.Roads[i]);  
			}
			if(Count < lv.Roads.Count)
			{
				PreloadObj(lv.Roads[Count].FileName);
			}
		}
	}
	
	/// <summary>
	/// 受伤时取消一个未触发的评价
	/// </summary>
	void c_CarHurt()
	{
			// Segments are built in order, so the first pending entry is the earliest queued one;
			// marking it triggered means it is never shown.
			foreach (var e in EvaluateList) {
				if(!e.HasTriggered)
				{
					e.HasTriggered = true;
					break ;
				}
			}
	}
	
	void Update () {
		// Nothing runs until StaticInfo has a player and a level; a pause freezes segment
		// building, trap triggers and all cues.
		if(StaticInfo.Player == null || StaticInfo.CurrentLevel == null)
		{
			return ;
		}
		if(!HasInit)
		{
			Init();
		}
		if(StaticInfo.IsGamePause)
		{
			return ;
		}
		if(RoadList.Count > 2)
		{
			// Picks the road Count - 3 from the end (at least the last one) as the trigger; once the
			// player passes its origin, the next segment is laid. With Count 6 this is the third
			// segment from the end, so three segments always lie ahead of it.
			GameObject road = RoadList[RoadList.Count - Math.Max(Count - 3, 1)];
			if(player != null)
			{
				// A trap segment fires DestroyBuilding once its origin is less than rs.Distance
				// ahead of the player, and IsDestroy stops a second fire. For example, with
				// Distance 35 a segment at x 200 fires once the player passes x 165. Destroyed
				// entries compare equal to null in Unity and are skipped.
				foreach(var r in RoadList)
				{
                    if (r == null)
                    {
                    }
                    else
                    {
                        RoadStatus rs = r.GetComponentInChildren<RoadStatus>();
                        if (rs.HasTrap && !rs.IsDestroy)
                        {
                            if (r.transform.position.x - player.transform.position.x < rs.Distance)
                            {
                                rs.DestroyBuilding();
                            }
                        }
                    }
				}
				
				// At most one segment is laid per frame; cleanup follows each build.
				if(player.transform.position.x >= road.transform.position.x)
				{
					if(lv.IsRandom )
					{
						BuildRandomRoad(NextRoadName);
						
						// The warning is checked after the build, so it refers to the segment just
						// laid.
						CheckShowRoadTip(NextRoadName);
						
						NextRoadName = RandomKey();
						PreloadObj(NextRoadName);
					}
					else
					{
						if(RoadCount < lv.Roads.Count)
						{
							BuildRoad(lv.Roads[RoadCount]);
						}
						if(RoadCount < lv.Roads.Count - 1)
						{
							PreloadObj(lv.Roads[RoadCount + 1].FileName);
						}
					}
					GC_GameObj();
				}
				
				if(lv!= null && lv.RandomTrap)
				{
					// The timer counts frames, not seconds, so a trap roll comes every 100
					// unpaused frames.
					trapFrameCount++ ;
					if(trapFrameCount>=100)
					{
						CreateYunshi_R();
					}
				}
				
				
			}
		}
		
		
		if(GameUI != null)
		{
			// Each reached entry fires once: a rating when Evaluate is below 100, otherwise the
			// fly-button cue that BuildRoad queues for Fly roads.
			foreach (var eva in EvaluateList) {
				if(eva.HasTriggered){
					continue ;
				}
				if(StaticInfo.Player.transform.position.x >= eva.PosX)
				{
					if(eva.Evaluate < 100)
					{
						GameUI.CreateEvaluate( eva.Evaluate) ;
						eva.HasTriggered = true ;
					}
					else
					{
						GameUI.CreateflyButtonScale();
						eva.HasTriggered = true ;
					}
				} 
			}
		}
		
		if(GG != null)
		{
			// The break lets at most one bird event fire per frame, so others reached at the same
			// moment fire on later frames. IsSlow halves Time.timeScale, and this method does not
			// restore it.
			foreach (var be in BirdEventList) {
				if(be.HasTriggered){
					continue ;
				}
				if(StaticInfo.Player.transform.position.x >= be.PosX)
				{
					if(be.IsSlow)
					{
						Time.timeScale = 0.5f ;
					}
					switch (be.EventName) {
						case "SpeedUp":
							GG.CreateSpeepUp(be.NoText);
							break;
						case "Jump":
							GG.CreateClickJump(be.NoText);
							break;
						case "StopLightning":
							GG.CreateContinuationJump();
							break;
						case "Fly":
							GG.CreateClickFly();
							car.flyCDReset();
							break;
						case "Rocket":
							GG.CreateClickRocket();
							break;
						case "Shop":
							GG.CreateClickShop();
							break;
						case "CancelGold":
							GG.CreateMagnetTip();
							break;
						case "StopGame":
                				GG.CreateClickDangerous(string.Empty);
							break;
						default:
							break;
					}
					be.HasTriggered = true ;
					break ;
				}
			}
		}
	}
	#region Preload 
	
	/// <summary>
	/// 当玩家距离比较远的物件回收
	/// </summary>
	private void GC_GameObj()
	{
		
		// Iterating backwards keeps indices valid across RemoveAt. With Count 6, hazards go once
		// the player is more than 120 units past them.
		for (int i = DestroyObjList.Count - 1; i >= 0; i--) {
			//20是单块地砖的长度
			if(player.transform.position.x - DestroyObjList[i].transform.position.x > 20 * Count)
			{
				Destroy(DestroyObjList[i]) ;
				DestroyObjList.RemoveAt(i) ;
			}
		}
		for (int i = EvaluateList.Count - 1; i >= 0; i--) {
			if(EvaluateList[i].HasTriggered){
				EvaluateList.RemoveAt(i) ;
			}
		}
		// Once a list reaches Count entries, only its oldest object is dropped per call; bird
		// levels keep every segment.
		if(!StaticInfo.CurrentLevel.IsBird){
			if(RoadList.Count > Count - 1)
		    {
				GameObject r = RoadList[0];
				RoadList.RemoveAt(0) ;
				Destroy(r);
		    }
		
		    if(ScenesList.Count > Count - 1)
		    {
				GameObject r = ScenesList[0];
				ScenesList.RemoveAt(0);
				Destroy(r);
		    }
		}
		
		

		// Items stay while ItemScores.Running is set; otherwise they are removed beyond 28 *
		// Count, which is 168 units at Count 6. Null entries, already destroyed, are only removed
		// from the list.
		for(int i = ItemList.Count - 1 ; i >=0 ; i--)
		{
			if(ItemList[i] != null)
			{
				ItemScores scs = ItemList[i].GetComponentInChildren<ItemScores>();
				if(!scs.Running)
				{
					if(player.transform.position.x - ItemList[i].transform.position.x > 28 * Count)
					{
		        		Destroy(ItemList[i]);
		        		ItemList.RemoveAt(i) ;
					}
					
				} 
			}
			else{
				ItemList.RemoveAt(i) ;
			}
		}
		
		// Forces a full managed collection on every segment build.
		System.GC.Collect();
	}
	

	/// <summary>
	/// 预加载对象
	/// </summary>
	private GameObject GetPreObj(string key){
		GameObject pre = null ;
		if(preList.ContainsKey(key))
		{
			pre = preList[key];
		}
		else
		{
			pre = Resources.Load(key) as GameObject;
			preList.Add(key,pre);
		}
		return pre ;
	}
	
	/// <summary>
	/// Starts a deferred load only for keys not yet cached.
	/// </summary>
	void PreloadObj(string key)
	{
		if(!preList.ContainsKey(key))
		{
			StartCoroutine(LoadObj(key));
		}
	}
	
	IEnumerator LoadObj(string key)
	{
		// Waits one frame before loading. The key is checked again because GetPreObj or another
		// LoadObj coroutine may have added it meanwhile, and Dictionary.Add throws on a duplicate
		// key.
		yield return 0 ;
		GameObject obj = Resources.Load(key) as GameObject;
		if(!preList.ContainsKey(key ))
		{
			preList.Add(key,obj);
		}
	}
	#endregion
	#region BuildRoad
    /// <summary>
    /// Spawns the prefab distance units ahead of the player on x, at height 0 and the player's z,
    /// and hands it to GC_GameObj through DestroyObjList.
    /// </summary>
    void CreateYunshi(float distance, string key)
    {
		if(StaticInfo.IsGamePause)
		{
			return ;
		}

        GameObject hazard = Instantiate(GetPreObj(key)) as GameObject;
          
        hazard.transform.position = new Vector3(player.transform.position.x + distance, 0, player.transform.position.z);
        DestroyObjList.Add(hazard);
		
		
    }
	
	/// <summary>
	/// Resetting the timer first means a paused or gold-stretch call still costs a full 100-frame
	/// wait. An empty RandomTrapFile skips both rolls.
	/// </summary>
	void CreateYunshi_R()
	{
		trapFrameCount = 0;
		if(StaticInfo.IsGamePause)
		{
			return ;
		}
		if(IsGold)
		{
			return ;
		}
		if(lv.RandomTrapFile.Count >0)
		{
			System.Random ran = new System.Random (Guid.NewGuid().GetHashCode());
			int j = ran.Next(1, 101);
			// j runs from 1 to 100, so the chance is RandomTrapProbability + TrapUp percent. The
			// same j also picks the file: with 3 files, j 14 gives index 2.
			if(j <= lv.RandomTrapProbability + TrapUp)
			{
		        GameObject hazard = Instantiate(GetPreObj(lv.RandomTrapFile[j % lv.RandomTrapFile.Count])) as GameObject;
		        hazard.transform.position = new Vector3(player.transform.position.x + lv.RandomTrapDistance, 0, player.transform.position.z);
				DestroyObjList.Add(hazard);
        	}
			if(lv.IsRandom)
			{
				// Random levels get a second, independent roll at the same odds for a UFO attack.
				j = ran.Next(1, 101);
				if(j <= lv.RandomTrapProbability + TrapUp)
				{
					UFOAttack(20);
				}
			}
			
		}
	}
	
	/// <summary>
	/// 创建单个地形
	/// </summary>
	/// <param name="r">RoadModel的一个实例</param>
	private void BuildRoad(RoadModel r)
	{
		GameObject pre = GetPreObj(r.FileName);
		Vector3 bestPos= Vector3.zero ;
		GameObject road = null;
		if(RoadCount == 0)
		{
			road = Instantiate(pre) as GameObject;
			RoadList.Add(road);
			bestPos = road.transform.position;
		}
		else
		{
			GameObject lastRoad = RoadList[RoadList.Count - 1];
			RoadStatus rs = lastRoad.GetComponent<RoadStatus>();
			if(rs != null)
			{
				road = Instantiate(pre) as GameObject;
				bestPos = rs.EndPos.transform.position;
				//由于在中途创建时地块的endpoint还执行了前一个地块的transform 所以需要在这里跟新地块的trap长度
				RoadStatus newRs  = road.GetComponentInChildren<RoadStatus>();
				if(newRs.HasTrap)
				{
					newRs.Distance = r.RTrapDistance;
				}
				road.transform.position = bestPos;
				RoadList.Add(road);
			}
		}
		if(road!= null)
		{
			RoadStatus rs = road.GetComponentInChildren<RoadStatus>();
			CreateItem(rs,r);
		}
		
		// The warning shows as soon as the road is built, which is several segments ahead of the
		// player.
		if(!r.IsSafe)
		{
			GameUI.CreateDangerousTip();
		}
		if(r.Evaluate > 0)
		{
			EvaluateList.Add(new EvaluateModel(){ Evaluate = r.Evaluate ,
												HasTriggered = false ,
												PosX = bestPos.x}) ;
		}
		if(r.UFO)
		{
			UFOAttack(r.UFODistance);
		}
		// An Evaluate of 100 makes Update show the fly button instead of a rating.
		if(r.Fly){
			EvaluateList.Add(new EvaluateModel(){ Evaluate = 100 ,
												HasTriggered = false ,
												PosX = bestPos.x}) ;
		}
		
		
	
		// Bird events fire BirdYard units past the segment start; for example, start x 80 with
		// BirdYard 5 fires at x 85.
		if(!string.IsNullOrEmpty(r.BirdEvent))
		{
			BirdEventList.Add(new BirdEventModel(){ EventName = r.BirdEvent , 
													IsSlow = r.BirdSlow ,
													HasTriggered = false ,
													NoText = r.NoText ,
													PosX = bestPos.x + r.BirdYard}) ;
		}
		
		
		// Start segments put the player 1 unit above the start point, the ghost car 2 units behind
		// it at a fixed y and z, and feng 30 or 10 units behind the player depending on its tag.
		if(r.IsStartPos)
		{
			StaticInfo.Player.transform.position = new Vector3(bestPos.x , bestPos.y + 1 , bestPos.z);
			if(StaticInfo.GhostCar != null)
			{
				StaticInfo.GhostCar.transform.position = new Vector3(bestPos.x - 2 , 1.7f , 4);
			}
			if(feng != null)
			{
				if(feng.tag == "DaBaiSha")
				{
					feng.transform.position = new Vector3(player.transform.position.x - 30 , 0 , 0);
				}
				else
				{
					feng.transform.position = new Vector3(player.transform.position.x - 10 , 0 , 0);
				}
			}
			
		}
		
		// End segments pass their start x to OnArrive subscribers and place PreEndBuilding there.
		if(r.IsEndPos)
		{
			if(OnArrive != null)
				OnArrive(bestPos.x);
			GameObject endBuilding = Instantiate(PreEndBuilding) as GameObject;
			endBuilding.transform.position = bestPos;
		}
		
		if(!string.IsNullOrEmpty(r.EventName))
		{
			// The named prefab is placed TrapDistance ahead of the player's current x, not
			// relative to this segment.
			CreateYunshi(r.TrapDistance , r.EventName);
		}
		
		RoadCount++ ;
	}
	
	/// <summary>
	/// Places each filled slot P1 to P8 at the segment's point p1 to p8, raised by that slot's
	/// offset. With IsSmallVersion, the swap to Items_08 is written back into rm, so the level's
	/// road data keeps the changed path.
	/// </summary>
	private void CreateItem(RoadStatus rs,RoadModel rm){
		if(!string.IsNullOrEmpty(rm.P1))
			{
				if(IsSmallVersion && rm.P1 != "Items/MDL_Items_01" && rm.P1 != "Items/MDL_Items_08")
				{
					rm.P1 = "Items/MDL_Items_08" ;
				}
				GameObject pre1 = GetPreObj(rm.P1);
				SetItemPos(rs.GetPoint(1),pre1,rm.Offset1);	
			}
			if(!string.IsNullOrEmpty(rm.P2))
			{
				if(IsSmallVersion && rm.P2 != "Items/MDL_Items_01" && rm.P2 != "Items/MDL_Items_08")
				{
					rm.P2 = "Items/MDL_Items_08" ;
				}
				GameObject pre2 = GetPreObj(rm.P2);
				SetItemPos(rs.GetPoint(2),pre2,rm.Offset2);	
			}
			if(!string.IsNullOrEmpty(rm.P3))
			{
				if(IsSmallVersion && rm.P3 != "Items/MDL_Items_01" && rm.P3 != "Items/MDL_Items_08")
				{
					rm.P3 = "Items/MDL_Items_08" ;
				}
				GameObject pre3 = GetPreObj(rm.P3);
				SetItemPos(rs.GetPoint(3),pre3,rm.Offset3);	
			}
			if(!string.IsNullOrEmpty(rm.P4))
			{
				if(IsSmallVersion && rm.P4 != "Items/MDL_Items_01" && rm.P4 != "Items/MDL_Items_08")
				{
					rm.P4 = "Items/MDL_Items_08" ;
				}
				GameObject pre4 = GetPreObj(rm.P4);
				SetItemPos(rs.GetPoint(4),pre4,rm.Offset4);	
			}
			if(!string.IsNullOrEmpty(rm.P5))
			{
				if(IsSmallVersion && rm.P5 != "Items/MDL_Items_01" && rm.P5 != "Items/MDL_Items_08")
				{
					rm.P5 = "Items/MDL_Items_08" ;
				}
				GameObject pre5 = GetPreObj(rm.P5);
				SetItemPos(rs.GetPoint(5),pre5,rm.Offset5);	
			}
			if(!string.IsNullOrEmpty(rm.P6))
			{
				if(IsSmallVersion && rm.P6 != "Items/MDL_Items_01" && rm.P6 != "Items/MDL_Items_08")
				{
					rm.P6 = "Items/MDL_Items_08" ;
				}
				GameObject pre6 = GetPreObj(rm.P6);
				SetItemPos(rs.GetPoint(6),pre6,rm.Offset6);	
			}
			if(!string.IsNullOrEmpty(rm.P7))
			{
				if(IsSmallVersion && rm.P7 != "Items/MDL_Items_01" && rm.P7 != "Items/MDL_Items_08")
				{
					rm.P7 = "Items/MDL_Items_08" ;
				}
				GameObject pre7 = GetPreObj(rm.P7);
				SetItemPos(rs.GetPoint(7),pre7,rm.Offset7);	
			}
			if(!string.IsNullOrEmpty(rm.P8))
			{
				if(IsSmallVersion && rm.P8 != "Items/MDL_Items_01" && rm.P8 != "Items/MDL_Items_08")
				{
					rm.P8 = "Items/MDL_Items_08" ;
				}
				GameObject pre8 = GetPreObj(rm.P8);
				SetItemPos(rs.GetPoint(8),pre8,rm.Offset8);	
			}
	}
	
	/// <summary>
	/// Same slot-to-point placement with no offset. Null or empty slots are skipped, which lets
	/// BuildRandomRoad leave slots 2 to 4 empty on slopes.
	/// </summary>
	private void CreateItem(RoadStatus rs, string P1, string P2, string P3, string P4, string P5, string P6, string P7, string P8){
		if(!string.IsNullOrEmpty(P1))
			{
				GameObject pre1 = GetPreObj(P1);
				SetItemPos(rs.GetPoint(1),pre1,0);	
			}
			if(!string.IsNullOrEmpty(P2))
			{
				GameObject pre2 = GetPreObj(P2);
				SetItemPos(rs.GetPoint(2),pre2,0);	
			}
			if(!string.IsNullOrEmpty(P3))
			{
				GameObject pre3 = GetPreObj(P3);
				SetItemPos(rs.GetPoint(3),pre3,0);	
			}
			if(!string.IsNullOrEmpty(P4))
			{
				GameObject pre4 = GetPreObj(P4);
				SetItemPos(rs.GetPoint(4),pre4,0);	
			}
			if(!string.IsNullOrEmpty(P5))
			{
				GameObject pre5 = GetPreObj(P5);
				SetItemPos(rs.GetPoint(5),pre5,0);	
			}
			if(!string.IsNullOrEmpty(P6))
			{
				GameObject pre6 = GetPreObj(P6);
				SetItemPos(rs.GetPoint(6),pre6,0);	
			}
			if(!string.IsNullOrEmpty(P7))
			{
				GameObject pre7 = GetPreObj(P7);
				SetItemPos(rs.GetPoint(7),pre7,0);	
			}
			if(!string.IsNullOrEmpty(P8))
			{
				GameObject pre8 = GetPreObj(P8);
				SetItemPos(rs.GetPoint(8),pre8,0);	
			}
	}
	
	/// <summary>
	/// GetPoint yields Vector3.zero for a missing point, so such an item lands at the origin plus
	/// offset. Items with ItemScores get the gold effect targets, and every item is tracked for
	/// cleanup.
	/// </summary>
	private void SetItemPos(Vector3 pos , GameObject pre , float offset){
		GameObject item = Instantiate(pre) as GameObject;
		item.transform.position = new Vector3(pos.x ,pos.y + offset, pos.z);
		ItemScores scs = item.GetComponentInChildren<ItemScores>();
		
		//赋值创建特效
		if(scs != null)
		{
			scs.GoldEffPoint = GoldEFFPoint ;
			scs.GoldPoint = GoldPoint ;
		} 
		
		ItemList.Add(item) ;
	}
	
	
	
	
	/// <summary>
	/// 在指定地图时判断是否为危险地形 如果是则创建信息弹窗
	/// </summary>
	/// <param name="key">当前地块的索引</param>
	void CheckShowRoadTip(string key)
	{
		// Shows at most one tip, for the first DanRoad entry with that file name.
		foreach(var drm in DanRoad)
		{
			if(drm.FileName == key)
			{
				GameUI.CreateDangerousTip();
				break;
			}
		}
	}
	
	
	/// <summary>
	/// 随机产生下一块地形的关键字
	/// </summary>
	/// <returns>地块的关键字</returns>
	string RandomKey ()
	{
		System.Random ran = new System.Random (Guid.NewGuid().GetHashCode());
		int i = ran.Next (1, 101);
		//当IsGold为true则生成多块SafeRoad
		if(RoadCount > 0 && RoadCount % lv.GoldRoad == 0)
		{
			IsGold = true;
		}
		if(GoldCount >= lv.GoldLength)
		{
			IsGold = false;
			GoldCount = 0;
			infiniteLevel++;
			if(NewMission != null)
				NewMission();
		}
		if(!IsGold)
		{
			// After a drawn dangerous straight, and with a lv.LXDStart percent chance,
			// NextRoadName is returned unchanged. From Update that repeats the segment just built,
			// without CheckStraight's limits.
			if(!isSafeLast && isStraight && infiniteLevel >= lv.LXDStartLevel)
			{
				int j = ran.Next(1,101);	
				if(j <= lv.LXDStart){
					StraightCount++;
					return NextRoadName ;
				}
			}
			
			// Each non-gold draw rescales the bonuses from RoadCount / lv.LevelLength; for
			// example, level 2 with lv.DanUp 5 adds 10 percent.
			float level = RoadCount / lv.LevelLength ;
			DanUp = level * lv.DanUp;
			TrapUp = level * lv.TrapUp;
			//如果i小于DanStart则生成DanRoad
			if (i <= lv.DanStart + DanUp) {
				i = ran.Next(0, DanRoad.Count);
				RoadModel r = DanRoad [i];
				isSafeLast = false;
				return CheckStraight(r) ;
			}
			i = ran.Next (0, SafeRoad.Count);
			RoadModel r2 = SafeRoad [i];
			isSafeLast = true;
			return CheckStraight(r2) ;
		}
		else
		{
			i = ran.Next (0, SafeRoad.Count);
			RoadModel r2 = SafeRoad [i];
			isSafeLast = true;
			return CheckStraight(r2) ;
		}
		
		
	}
	
	/// <summary>
	/// 检查是否符合限制条件
	/// </summary>
	/// <param name="rm">road的RoadModel实例</param>
	string CheckStraight(RoadModel rm)
	{
		if (rm.RoadType == 0) {
			// Rejected roads are redrawn by recursion, so a limit holds only while a road of the
			// other type can be drawn (safe roads alone in a gold stretch); else the road is taken.
			if (StraightCount >= lv.MaxStraight && (IsGold ? SafeRoad : lv.Roads).Exists(r => r.RoadType != 0)) {
				PreloadObj(rm.FileName);
				// Preloading the rejected road warms the cache for a later pick.
				return RandomKey();
			} 
			else if(!string.IsNullOrEmpty(NextRoadName) && NextRoadName == rm.FileName)
			{
				return RandomKey();
			} 
			else 
			{
				// GoldCount counts only accepted picks, so redraws do not shorten a gold stretch.
				if(IsGold){
					GoldCount ++;
				}
				StraightCount++;
				SlopeCount = 0;
				isStraight = true;
				return rm.FileName;
			}
		} 
		else 
		{
			if (SlopeCount >= lv.MaxSlope && (IsGold ? SafeRoad : lv.Roads).Exists(r => r.RoadType == 0)) {
				PreloadObj(rm.FileName);
				return RandomKey();
			} 
			else if(!string.IsNullOrEmpty(NextRoadName) && NextRoadName == rm.FileName)
			{
				return RandomKey();
			} 
			else 
			{
				if(IsGold){
					GoldCount ++;
				}
				SlopeCount++;
				StraightCount = 0;
				isStraight = false;
				return rm.FileName;
			}
		}
	}
	
	/// <summary>
	/// 随机加载Road只有长度与地形类型两种参数，没有任何配置数据
	/// </summary>
	/// <param name="key">地形的关键字.</param>
	void BuildRandomRoad(string key)
	{
		GameObject pre = GetPreObj(key);
		Vector3 bestPos= Vector3.zero ;
		GameObject road = null;
		
		
		if(RoadList.Count == 0)
		{
			road = Instantiate(pre) as GameObject;
			RoadList.Add(road);
			bestPos = road.transform.position;
		}
		else
		{
			GameObject lastRoad = RoadList[RoadList.Count - 1];
			RoadStatus rs = lastRoad.GetComponent<RoadStatus>();
			if(rs != null)
			{
				road = Instantiate(pre) as GameObject;
				bestPos = rs.EndPos.transform.position;
				road.transform.position = bestPos;
				RoadList.Add(road);
			}
		}
		RoadStatus newRs = road.GetComponentInChildren<RoadStatus>();
		List<string> list = new List<string>();
		if(IsGold){
			// Each slot rolls j from 1 to 100. j 1 to 5 picks ItemPreList[j]; j 6 gives index 0 in
			// slots 0 to 3 and index 6 after that; j 7 is the special roll; j 8 and above, 93 in
			// 100, gives index 0.
			int max = 101;
			int SpecialIndex = 7;
			int probability = 100 - infiniteLevel * 20;
			
			
			System.Random ran = new System.Random (Guid.NewGuid().GetHashCode());
			for (int i=0;i<8;i++)
			{
				int j = ran.Next(1,max);
				if(j < SpecialIndex)
				{
					if(j == 6 && i <= 3)
					{
						list.Add(ItemPreList[0]);
					}
					else 
					{
						if(IsSmallVersion)
						{
							list.Add(ItemPreList[6]);
						}
						else
						{
							list.Add(ItemPreList[j]);
						}
					}
				}
				else if (j == SpecialIndex )
				{
					// ran.Next(1, probability) returns 1 to probability - 1, so hitting 7 is a 1
					// in probability - 1 chance: 1 in 99 at infiniteLevel 0 and 1 in 19 at level
					// 4. From level 5 on, probability is 0 or less and the special item is always
					// placed.
					if(probability > 0)
					{
						if(ran.Next(1 , probability ) == SpecialIndex)
						{
							if(IsSmallVersion)
							{
								list.Add(ItemPreList[6]);
							}
							else
							{
								list.Add(ItemPreList[SpecialIndex]);
							}
						}
						else
						{
							list.Add(ItemPreList[0]);
						}
					}
					else
					{
						if(IsSmallVersion)
						{
							list.Add(ItemPreList[6]);
						}
						else
						{
							list.Add(ItemPreList[SpecialIndex]);
						}
					}
					
					
				}
				else
				{
					list.Add(ItemPreList[0]);
				}
			}
		}
		else{
			// Outside gold, a slot fills with a 10 + 10 * infiniteLevel percent chance. Slots 0 to
			// 3 only ever get index 0; later slots get index 6 when j is a multiple of 10, so at
			// level 0 that happens only for j 10, 1 percent per slot.
			int max = 101;
			int probability = 10 + infiniteLevel * 10;
			
			System.Random ran = new System.Random (Guid.NewGuid().GetHashCode());
			for (int i=0;i<8;i++)
			{
				int j = ran.Next(1,max);
				if(i <= 3)
				{
					if(j <= probability)
					{
						list.Add(ItemPreList[0]);
					}
					else
					{
						list.Add(string.Empty);
					}
				}
				else if (j <= probability)
				{
					if(j % 10 == 0){
						list.Add(ItemPreList[6]) ;
					}
					else{
						list.Add(ItemPreList[0]);
					}
				}
				else
				{
					list.Add(string.Empty);
				}
			}
		}
		
		
		if(newRs.Type == RoadStatus.RoadType.Straight)
		{
			CreateItem(newRs,list[0],list[1],list[2],list[3],list[4],list[5],list[6],list[7]);
		}
		else
		{
			CreateItem(newRs,list[0]	,null	,null	,null	,list[4],	list[5],	list[6],	list[7]);
		}
		// RoadCount 2 means this is the third segment, so the player starts there with two
		// segments behind.
		if(RoadCount == 2)
		{
			StaticInfo.Player.transform.position = new Vector3(bestPos.x , bestPos.y + 1 , bestPos.z);
			if(StaticInfo.GhostCar != null)
			{
				StaticInfo.GhostCar.transform.position = new Vector3(bestPos.x - 2 , 1.7f , 4);
			}
			if(feng != null)
			{
				if(feng.tag == "DaBaiSha")
				{
					feng.transform.position = new Vector3(player.transform.position.x - 30 , 0 , 0);
				}
				else
				{
					feng.transform.position = new Vector3(player.transform.position.x - 10 , 0 , 0);
				}
			}
		}
		
		RoadCount++ ;
	}
	#endregion
	
	private void BuildScenes(Vector3 pos , string key)
	{
	}
	
	/// <summary>
	/// Passes d to the FollowCarmera_x under UFOPoint; it does nothing while paused, during a gold
	/// stretch, or when either object is missing.
	/// </summary>
	private void UFOAttack(float d){
		if(StaticInfo.IsGamePause)
		{
			return ;
		}
		if(IsGold){
			return ;
		}
        if(UFOPoint != null)
        {
            FollowCarmera_x ufo = UFOPoint.GetComponentInChildren<FollowCarmera_x>();
            if(ufo != null)
            {
                ufo.UFO_Attack(d);
            }
        }
	}
}
