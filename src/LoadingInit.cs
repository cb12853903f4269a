/*
 * Runs the loading screen between scenes. On a channel start it may first do the same setup as
 * LogoInit. It then starts a coroutine that reads the selected level file, begins loading a target
 * scene asynchronously according to the static loadType, and resets loadType. It shows one hint
 * line, random in the English edition or keyed by the selected level index otherwise. Every fixed
 * step it cycles three dots and turns a wheel.
 */
using UnityEngine;
using System.Collections;

public class LoadingInit : MonoBehaviour 
{
	/// <summary>
	/// Other scripts set this before loading this scene; StoryLogic, for example, sets 1 so the
	/// EndCount scene follows.
	/// </summary>
	public static int loadType=0;		//加载类型（0游戏开始剧情1 游戏结束剧情2  剧情引导3	mainMenu）
	
	public GameObject loadWheel;
	public SpriteText font;
	public GameObject loading;
	private GameObject dian1;
	private GameObject dian2;
	private GameObject dian3;
	/// <summary>
	/// Counts fixed steps; its remainder by 3 picks how many dots show.
	/// </summary>
	private int loadCount=0;
	
	AsyncOperation async;
	
	void Start(){
		
		if(!StaticInfo.isInLogo)
		{
			// When the logo scene was skipped, this loads config and profile and copies progress
			// as LogoInit does, then routes to Cover through loadType 3. Clearing isChannel makes
			// this branch run once.
			if (StaticInfo.isChannel)
			{
				//加载文件
				FileOperation.LoadConfig();
				FileOperation.LoadProfile();
				//内存存储levellock,levelfirstReward,levelstar等函数
				SelectLevelInit.levelLock=StaticInfo.Profile.LevelLock;
				SelectLevelInit.levelFirstReward=StaticInfo.Profile.levelFirstReward;
				SelectLevelInit.levelStar=StaticInfo.Profile.StarCount;
				
				//设置屏幕常亮
				Screen.sleepTimeout=SleepTimeout.NeverSleep;
				//解开关卡
				SelectMapInit.OpenMapLock();
				//初始化随机数
				SelectLevelInit.randShowReward=Random.Range(0,8);

				//游戏运营开始统计 统计完disable  平台 ios android
				if(Application.platform==RuntimePlatform.Android){
					TestTalkingData.OnResume();									
				}
			
				//设置标志位 剧情引导
				loadType=3;
				//设置跳转位置
				UISkip.curScene=4;
				StaticInfo.isChannel=false;
			}
		}
		
		//开始加载
		dian1=loading.transform.GetChild(0).gameObject;
		dian2=loading.transform.GetChild(1).gameObject;
		dian3=loading.transform.GetChild(2).gameObject;
		//加载关卡文件
		StartCoroutine(LoadFile());
		//开始读条
		if(loadType==0){
		async=Application.LoadLevelAsync(StaticInfo.SelectSC);
		}
		else if(loadType==1){
			async=Application.LoadLevelAsync("EndCount");
		}
		else if(loadType==2){
			async=Application.LoadLevelAsync("SelectLevel");			
		}
		else if(loadType==3){
			async=Application.LoadLevelAsync("Cover");
		}
		// Reset right after use, so a later visit that does not set loadType loads the SelectSC
		// scene.
		loadType=0;
		
		if(StaticInfo.isEnglishEdition){
			//创建提示字体
			int tipIndex=Random.Range(0,19);
			switch (tipIndex) {
                case 0:
					font.Text="Tap the screen to jump, slide to right to step the gas";
					break;
				case 1:
					font.Text="Drive the rocket to escape";
					break;
				case 2:
					font.Text="Tip: Step the gas to escape from the collapsing buildings";
					break; 
				case 3:
					font.Text="Buildings are going to collapse after earthquake shock. Be careful";
					break;
				case 4:
					font.Text="Keep an eye on the falling stones in the air";
					break;
				case 5:
					font.Text="Tip: Jump in a right angle to collect the coins in the air";
					break;
				case 6:
					font.Text="Have you noticed the amazing tornado behind you!";
					break;
				case 7:
					font.Text="Tips: Coins can be used to upgrade your car";
					break;
				case 8:
					font.Text="Can you feel the terrible earthquake! Jump to cross the crack";
					break;
				case 9:
					font.Text="Our city is under attack by UFO! Keep an eye on it!";
					break;
				case 10:
					font.Text="Drive the rocket to fly far away from the disaster";
					break;
				case 11:
					font.Text="More serious earthquake is coming";
					break;
				case 12:
					font.Text="Earthquake is becoming more horrible! Mind the collapsing buildings beside the track";
					break;
				case 13:
					font.Text="Mind the earthquake coming to the beach";
					break;
				case 14:
					font.Text="Shit! The earthquake now arrives at beach. The trees and boats are all destroyed.";
					break;
				case 15:
					font.Text="Be careful, somethings strange is fly to us from the tornado";
					break;
				case 16:
					font.Text="Huge horrible Shark is behind you!";
					break;
				case 17:
					font.Text="Well done! Now we will be on a fablous trip to the desert";
					break;
				default:
					font.Text="We have to run away from the dirty sandstorm!";
					break;

			}
			// The tighter spacing applies only to the English hints.
			font.characterSpacing=0.85f;
		}
		else{
			//创立提示中文
			switch(StaticInfo.SelectedLevelIndex){
			// Chinese hints follow the selected level, not chance; levels without a case, such as
			// 24 to 31, show an empty line.
			case 97:
				font.Text="点击屏幕进行跳跃，滑动手指向前加速";
				break;
			case 98:
				font.Text="变身火箭可以立刻摆脱困境";
				break;
			case 2:
				font.Text="Tip：使用氮气加速可以避免大部分的建筑倒塌";
				break;
			case 3:
				font.Text="本关将穿越地震后城市，请留意建筑倒塌！";
				break;
			case 4:
				font.Text="小心空中！有大量陨石雨坠落。";
				break;
			case 5:
				font.Text="Tip：当车辆飞出斜坡瞬间，把握时机跳跃可以收集到更多金币";
				break;
			case 6:
				font.Text="小心后面！气压变化产生了巨型龙卷风，千万别被追上！";
				break;
			case 7:
				font.Text="Tip：金币可以提升汽车生命值、氮气回复速度 和 飞行距离！";
				break;
			case 8:
				font.Text="小心！公路开始裂开，合理使用跳跃躲避地陷。";
				break;
			case 9:
				font.Text="小心！发现外星人UFO在攻击城市。";
				break;
			case 10:
				font.Text="使用火箭可以快速脱离困境，这是生存的捷径。";
				break;
			case 11:
				font.Text="Tip：金币可以提升汽车生命值、氮气回复速度 和 飞行距离！";
				break;
			case 12:
				font.Text="Tip：当车辆飞出斜坡瞬间，把握时机跳跃可以收集到更多金币";
				break;
			case 13:
				font.Text="使用火箭可以快速脱离困境，这是生存的捷径。";
				break;
			case 14:
				font.Text="地震越来越剧烈了，您需要当心倒塌。";
				break;
			case 15:
				font.Text="变身火箭可以立刻摆脱困境";
				break;
			case 16:
				font.Text="终于冲出城市，来到了美丽的海滩";
				break;			
			case 17:
				font.Text="地震终于影响到海滩了，小心路边的树木和船只倒塌。";
				break;
			case 18:
				font.Text="当心！有不明物体从龙卷风里面飞过来了。";
				break;
			case 19:
				font.Text="留意身后，有鲨鱼出没！";
				break;
			case 20:
				font.Text="地震越来越剧烈了，您需要当心倒塌。";
				break;
			case 21:
				font.Text="变身火箭可以立刻摆脱困境";
				break;			
			case 22:
				font.Text="小心！地面开始裂开，合理使用跳跃躲避地陷。";
				break;
			case 23:
				font.Text="使用火箭可以快速脱离困境，这是生存的捷径。";
				break;	
			case 32:
				font.Text="恭喜您逃离海滩，来到了异国风情的沙漠之旅！";
				break;
			case 33:
				font.Text="当心！有不明物体从龙卷风里面飞过来了。";
				break;			
			case 34:
				font.Text="小心！地面开始裂开，合理使用跳跃躲避地陷。";
				break;
			case 35:
				font.Text="小心！沙尘暴形成了，赶快摆脱它！";
				break;				
			default:
				font.Text="";
				break;
			}
		}
		
	}
		
	//加载关卡获取文件
	IEnumerator LoadFile(){
		// Yielding first moves the file read to the next frame, after Start has begun the scene
		// load and set the hint.
		yield return 0;
		// Stored in a static field, so the level data outlives this scene when the loaded scene
		// replaces it.
		StaticInfo.CurrentLevel=FileOperation.LoadLevelFile(StaticInfo.SelectedLevelIndex);
	}
	
	// Update is called once per frame
	void FixedUpdate () {       
		//设定点个数
		if(loadCount%3==0){
			// The dots cycle one, two, three: loadCount 0 shows one dot, 1 shows two, 2 shows
			// three, 3 shows one again.
			dian1.SetActiveRecursively(true);
			dian2.SetActiveRecursively(false);
			dian3.SetActiveRecursively(false);
			
		}
		else if(loadCount%3==1){
			dian1.SetActiveRecursively(true);
			dian2.SetActiveRecursively(true);
			dian3.SetActiveRecursively(false);
			
		}
		else if(loadCount%3==2){
			dian1.SetActiveRecursively(true);
			dian2.SetActiveRecursively(true);
			dian3.SetActiveRecursively(true);
			
		}		
		// The wheel turns 3 degrees about z per fixed step, so its speed follows the fixed
		// timestep, not the frame rate.
		loadCount++;		
		
		//加载旋转
        loadWheel.transform.Rotate(0,0,3);
		
	}
}
