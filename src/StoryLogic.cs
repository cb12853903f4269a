/*
 * Drives the guide story panels shown over the game. Start, or CreateStory3, instantiates one
 * story prefab under UIParent, finds its subtitles, pictures and button by child index, and wires
 * the button to EZClick. Update then steps through the panels with orderID and curOrderTime,
 * moving on by timer or by tap, and the closing step destroys the panel and clears its static
 * guide flag so that branch stops running. Story 12 instead pauses the game and, after five
 * seconds, loads the Loading scene with loadType 1.
 */
using UnityEngine;

public class StoryLogic : MonoBehaviour {

	public GameObject UIParent;
	public GameObject story1;
	public GameObject story12;
	public GameObject story2;
	public GameObject story3;

	/// <summary>
	/// The panel now shown, or null; DestoryStory and CreateStory12 both check it, so CreateStory12
	/// builds nothing while another panel exists.
	/// </summary>
	private GameObject curStory;
	//第一个
	private GameObject tempStory1;
	private GameObject tempStory2;
	private GameObject tempStory3;
	private GameObject tempStory4;
	private GameObject tempFont1;
	private GameObject tempFont2;
	private GameObject tempFont3;
	private GameObject tempFont4;
	/// <summary>
	/// Each flag lets its step's show actions run on that step's first frame only, while the timer
	/// code below it runs every frame.
	/// </summary>
	private bool isStep1Pending=true;
	private bool isStep2Pending=true;
	private bool isStep3Pending=true;
	private bool isStep4Pending=true;
	/// <summary>
	/// orderID is the current step, curOrderTime the seconds spent in it, and changeTime the
	/// seconds before a step moves on by itself.
	/// </summary>
	private int orderID=0;
	private float curOrderTime=0;
	private float changeTime=3;

	// Use this for initialization
	void Start () {
		UIButton tempButton=null;
		//判断是哪一个剧情引导
		if(StaticInfo.isGuideStory1){
			curStory=(GameObject)Instantiate(story1);
			//寻找 动画剧情
			tempStory1=curStory.transform.GetChild(3).gameObject;
			tempStory2=curStory.transform.GetChild(4).gameObject;
			tempStory2.SetActiveRecursively(false);
			tempStory3=curStory.transform.GetChild(5).gameObject;
			tempStory3.SetActiveRecursively(false);
			//寻找 字体
			tempFont1=curStory.transform.GetChild(0).gameObject;
			tempFont2=curStory.transform.GetChild(1).gameObject;
			tempFont2.SetActiveRecursively(false);
			tempFont3=curStory.transform.GetChild(2).gameObject;
			tempFont3.SetActiveRecursively(false);
			//寻找 按钮
			tempButton=curStory.transform.GetChild(6).GetComponent<UIButton>();			
		}else if(StaticInfo.isGuideStory2){
			curStory=(GameObject)Instantiate(story2);
			//寻找 动画剧情
			tempStory1=curStory.transform.GetChild(3).gameObject;
			tempStory2=curStory.transform.GetChild(4).gameObject;
			tempStory2.SetActiveRecursively(false);
			tempStory3=curStory.transform.GetChild(5).gameObject;
			tempStory3.SetActiveRecursively(false);
			//寻找 字体
			tempFont1=curStory.transform.GetChild(1).gameObject;
			tempFont2=curStory.transform.GetChild(0).gameObject;
			tempFont2.SetActiveRecursively(false);
			tempFont3=curStory.transform.GetChild(2).gameObject;
			tempFont3.SetActiveRecursively(false);
			//寻找 按钮
			tempButton=curStory.transform.GetChild(6).GetComponent<UIButton>();				
		}else if(StaticInfo.isGuideStory3){
			// Story 3 has four subtitle children, 0 to 3, then four pictures, 4 to 7, and its
			// button at 8.
			curStory=(GameObject)Instantiate(story3);
			//寻找 动画剧情
			tempStory1=curStory.transform.GetChild(4).gameObject;
			tempStory2=curStory.transform.GetChild(5).gameObject;
			tempStory2.SetActiveRecursively(false);
			tempStory3=curStory.transform.GetChild(6).gameObject;
            tempStory3.SetActiveRecursively(false);
			tempStory4=curStory.transform.GetChild(7).gameObject;
			tempStory4.SetActiveRecursively(false);
			//寻找 字体
			tempFont1=curStory.transform.GetChild(0).gameObject;
			tempFont2=curStory.transform.GetChild(1).gameObject;
			tempFont2.SetActiveRecursively(false);
			tempFont3=curStory.transform.GetChild(2).gameObject;
			tempFont3.SetActiveRecursively(false);	
			tempFont4=curStory.transform.GetChild(3).gameObject;
			tempFont4.SetActiveRecursively(false);			
			//寻找 按钮
			tempButton=curStory.transform.GetChild(8).GetComponent<UIButton>();				
		}
		//判断剧情是否为空
		if(curStory!=null){
			// The button calls EZClick on this script by name, which is how a tap moves to the
			// next step.
			tempButton.scriptWithMethodToInvoke=this;
			tempButton.methodToInvoke="EZClick";
			// The panel is placed 30 units toward negative z from UIParent before parenting, so it
			// keeps that world offset.
			curStory.transform.position = this.UIParent.transform.position + new Vector3(0,0,-30);
			curStory.transform.parent = this.UIParent.transform;
		}
	}
	
	// Update is called once per frame
	void Update () {
		//第一关剧情指导
		if(StaticInfo.isGuideStory1){
			// Each step shows its new subtitle and picture once, guarded by its pending flag, and
			// then waits changeTime. With the default of 3 seconds, an untouched guide lasts about
			// 9 seconds before step 3 closes it.
			switch(orderID){
					// Step 0 shows the panel as built. Because the check comes before this frame's
					// time is added, the step ends one frame after curOrderTime reaches
					// changeTime.
					case 0:
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;
						break;
					case 1:
						if(isStep1Pending){
							isStep1Pending=false;
							//隐藏之前字幕并播放
							tempFont1.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont2.SetActiveRecursively(true);
							//显示图片剧情
							tempStory2.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					case 2:
						if(isStep2Pending){
							isStep2Pending=false;
							//隐藏之前字幕并播放
							tempFont2.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont3.SetActiveRecursively(true);
							//显示图片剧情
							tempStory3.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					// This runs only once, because clearing isGuideStory1 means this branch is not
					// taken on the next frame. It also takes a step count that a tap moved past 3.
					default:
						//销毁第一关剧情引导
						DestoryStory();
						StaticInfo.isGuideStory1=false;
						StaticInfo.IsGamePause=false;
						Camera.mainCamera.animation.Play("ACT_Camera_Move01");
						break;
				}
		}
		//第二关剧情指导
		else if(StaticInfo.isGuideStory2){
			// Story 2 runs the same three steps and timing as story 1 on its own children; only
			// the flag cleared at the end differs.
			switch(orderID){
					case 0:
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;
						break;
					case 1:
						if(isStep1Pending){
							isStep1Pending=false;
							//隐藏之前字幕并播放
							tempFont1.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont2.SetActiveRecursively(true);
							//显示图片剧情
							tempStory2.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					case 2:
						if(isStep2Pending){
							isStep2Pending=false;
							//隐藏之前字幕并播放
							tempFont2.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont3.SetActiveRecursively(true);
							//显示图片剧情
							tempStory3.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					default:
						//销毁第二关剧情引导
						DestoryStory();		
			
						StaticInfo.isGuideStory2=false;
						StaticInfo.IsGamePause=false;
						Camera.mainCamera.animation.Play("ACT_Camera_Move01");
				
						break;
				}
		}
		//第三关剧情指导
		else if(StaticInfo.isGuideStory3){
			// Story 3 has one more step, so its close comes at orderID 4, about 12 seconds
			// untouched with the default changeTime of 3.
			switch(orderID){
					case 0:
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;
						break;
					case 1:
						if(isStep1Pending){
							isStep1Pending=false;
							//隐藏之前字幕并播放
							tempFont1.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont2.SetActiveRecursively(true);
							//显示图片剧情
							tempStory2.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					case 2:
						if(isStep2Pending){
							isStep2Pending=false;
							//隐藏之前字幕并播放
							tempFont2.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont3.SetActiveRecursively(true);
							//显示图片剧情
							tempStory3.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					case 3:
						if(isStep3Pending){
							isStep3Pending=false;
							//隐藏之前字幕并播放
							tempFont3.animation.Play("StoryFont2");
							//显示之后字幕
							tempFont4.SetActiveRecursively(true);
							//显示图片剧情
							tempStory4.SetActiveRecursively(true);
						}
						if(curOrderTime>=changeTime){
							curOrderTime=0;
							orderID++;
						}
						curOrderTime+=Time.deltaTime;						
						break;
					default:
						//销毁第三关剧情引导
						DestoryStory();
						// Unlike stories 1 and 2, this close leaves IsGamePause unchanged. It
						// needs scene objects named LeavePrefabs and AudioControlUI, since both
						// are found by name.
						StaticInfo.isGuideStory3=false;
						//销毁原先预设
						LeavePrefabs tempLeavePrefabs=GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
						Destroy(tempLeavePrefabs.curPrefabs);
						//创建剧情封面
						GameObject tempPrefabs=(GameObject)Instantiate(tempLeavePrefabs.coverPrefabs);
						tempPrefabs.name="CoverPrefabs";
						// LeavePrefabs now holds the cover just created in place of the destroyed
						// object.
						tempLeavePrefabs.curPrefabs=tempPrefabs;
						//开始修正UI
						tempLeavePrefabs.UIFixer(tempPrefabs);
						//停止音乐
						GameObject.Find("AudioControlUI").GetComponent<AudioControlUI>().StopAll();
						break;
				}				

		}
		//最后story12剧情引导
		else if(StaticInfo.isGuideStory12){
			// Story 12 has no steps or button and waits 5 seconds of scaled time. The flag is
			// cleared first so this block runs once, and loadType 1 makes LoadingInit load
			// EndCount.
			if(curOrderTime>=5){
				StaticInfo.isGuideStory12=false;
				Time.timeScale=1;
				StaticInfo.ScenesMusic=null;
				LoadingInit.loadType=1;
				StaticInfo.IsGamePause=false;
				Application.LoadLevel("Loading");
			}
			curOrderTime+=Time.deltaTime;
		}

	}

	//触发
	void EZClick(){
		// A tap in the frame the step time also moves on goes past the last case, which the
		// closing default takes. The next step gets its full time.
		orderID++;
		curOrderTime=0;
	}
	//销毁
	public void DestoryStory(){
		// Clearing the reference lets a later CreateStory12 build its panel.
		if(curStory!=null){
			Destroy(curStory);
			curStory=null;
		}
	}

	//创建12剧情
	public void CreateStory12 (){
		// The pause is set even when a panel already exists and nothing new is built.
		StaticInfo.IsGamePause=true;
		if(curStory==null){
			curStory=(GameObject)Instantiate(story12);
			curStory.transform.position = this.UIParent.transform.position + new Vector3(0,0,-30);
			curStory.transform.parent = this.UIParent.transform;
			// This hands Update to the story 12 branch, unless one of the guide flags checked
			// before it in Update is still set.
			StaticInfo.isGuideStory12=true;			
		}
	}

	//创建3关剧情
	public void CreateStory3(){
		// Repeats Start's story 3 setup on demand. The flag is set first, so the check below
		// always passes and Update's story 3 branch takes over next frame.
		StaticInfo.isGuideStory3=true;
		UIButton tempButton=null;
		if(StaticInfo.isGuideStory3){
			curStory=(GameObject)Instantiate(story3);
			//寻找 动画剧情
			tempStory1=curStory.transform.GetChild(4).gameObject;
			tempStory2=curStory.transform.GetChild(5).gameObject;
			tempStory2.SetActiveRecursively(false);
            tempStory3=curStory.transform.GetChild(6).gameObject;
            tempStory3.SetActiveRecursively(false);
			tempStory4=curStory.transform.GetChild(7).gameObject;
			tempStory4.SetActiveRecursively(false);
			//寻找 字体
			tempFont1=curStory.transform.GetChild(0).gameObject;
			tempFont2=curStory.transform.GetChild(1).gameObject;
			tempFont2.SetActiveRecursively(false);
			tempFont3=curStory.transform.GetChild(2).gameObject;
			tempFont3.SetActiveRecursively(false);	
			tempFont4=curStory.transform.GetChild(3).gameObject;
			tempFont4.SetActiveRecursively(false);			
			//寻找 按钮
			tempButton=curStory.transform.GetChild(8).GetComponent<UIButton>();				
		}
		//判断剧情是否为空
		if(curStory!=null){
			tempButton.scriptWithMethodToInvoke=this;
			tempButton.methodToInvoke="EZClick";
			curStory.transform.position = this.UIParent.transform.position + new Vector3(0,0,-30);
			curStory.transform.parent = this.UIParent.transform;
		}
	}
}
