/*
 * Loads config and profile, copies level progress into SelectLevelInit and prepares the game. Each
 * fixed step after the first logo animation stops, it fills a progress bar; when the bar is full
 * it plays the second logo. Once that animation ends and a short wait passes, it opens the Cover
 * scene.
 */
using UnityEngine;

public class LogoInit: MonoBehaviour 
{
	public UIProgressBar logo1PB;
	public GameObject logo2;
	public GameObject logoFennonix;
	private float time=0;
	private TDGAAccount accountId;
	private bool isPlayAni=true;
		
	void Start(){
	
		//设置透明度
		logo2.renderer.material.color=new Color(1,1,1,0);
		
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
			
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		
		if(!logoFennonix.animation.IsPlaying("LogoFennonix")){
			// At 0.035 per fixed step, the bar needs 29 steps to reach 1 from 0.
			logo1PB.Value=logo1PB.Value+0.035f;
			if(logo1PB.Value>=1 && isPlayAni){
				logo2.animation.Play("Logologo2");
				// Clearing isPlayAni makes Logologo2 start only once and enables the wait below.
				isPlayAni=false;
			}	
		}
		
		if(!isPlayAni && !logo2.animation.IsPlaying("Logologo2")){
			// Resetting isPlayAni below stops the wait branch from running again while the scene
			// change is pending.
			time+=Time.deltaTime;
			if(time>=0.1f){
				isPlayAni=true;
				UISkip.curScene=4;
				Application.LoadLevel("Cover");
			}
		}  
	}
}
