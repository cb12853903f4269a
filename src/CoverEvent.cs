/*
 * Runs the title screen. It plays an intro of car and logo animations with timed sounds, slides
 * the menu buttons in, and then sets the theme clip, shows guide tips and a coin reward for
 * returning players. Popup buttons reach the EZ... callbacks through the UIButton fields
 * scriptWithMethodToInvoke and methodToInvoke, which hold method names as strings, so those
 * strings must match the method names. A menu button sets isPlayBtnOut and modelType. Update then
 * plays the exit animation and, once it ends, replaces the current screen prefab held by
 * LeavePrefabs. Audio and effect toggles live in static fields and are saved to StaticInfo.Profile
 * through FileOperation.SaveProfile.
 */
using UnityEngine;
using System;

public class CoverEvent : MonoBehaviour {
	/// <summary>
	/// Popups and guide tips are parented under this object. The reward and help panels are placed
	/// 30 and 15 units along negative z from it.
	/// </summary>
	public GameObject parent;
	public GameObject guideTip;
	
 	/// <summary>
 	/// Index 0 plays when the car move starts, and index 1 about 0.6 seconds into the button-in
 	/// phase, so at least two clips must be assigned.
 	/// </summary>
 	public AudioClip[] audioClips;
 	
	public GameObject coverLogo1;
	public GameObject coverLogo2;
	public GameObject coverCar;
	public GameObject coverBtn;
	public GameObject coverSetup;
	public GameObject coverHelp;
	public GameObject pushReward;
	private GameObject curPushReward;
	
	private GameObject curCoverHelp;
	private GameObject curCoverSetup;
	private GameObject curMusicSureObj;
	private GameObject curSoundSureObj;
	private GameObject curEffectSureObj;
	/// <summary>
	/// These flags are static, so they outlive this component. Start overwrites them from the
	/// profile when one exists, and until then isPlayMusic is false while the other two are true.
	/// </summary>
	public static bool isPlayMusic;
	public static bool isPlaySound = true;
	public static bool isOpenEffect = true;
	
	/// <summary>
	/// Selects the next screen. 0 stays here, 1 and 2 load the map select prefab, 3 loads the car
	/// garage, and 4 matches no action. Start resets it to 0 before the first Update.
	/// </summary>
	public static int modelType = 1;
	
	/// <summary>
	/// The play button scale moves between 1.0 and 1.2 by 0.001 each frame, so one half-cycle takes
	/// 200 frames whatever the frame time.
	/// </summary>
	private bool isPlayButtonScale = true;
	private float playButtonScale = 1.0f;
	public GameObject playButton;
	
	/// <summary>
	/// These flags mark the intro phases in order: isPlayLogo, then isPlayBtnIn, then isBGMPlay.
	/// isPlayBtnOut is set only by the menu buttons.
	/// </summary>
	private bool isPlayBtnIn;
	private bool isPlayBtnOut;
	private bool isPlayLogo;
	
	GameObject acObj;
	public AudioControlUI ac;
	
	bool isBGMPlay;
	
	/// <summary>
	/// Seconds accumulated during the button-in phase. The second logo sound fires once after 0.6
	/// s.
	/// </summary>
	private float logo2SoundTime;
	private bool islogo2SoundPlay = true;
	
	/// <summary>
	/// Set in Start when the game is not bought, and causes an extra guide tip once the buttons
	/// arrive.
	/// </summary>
	private bool isGuideInGame = false;
	
	public GameObject exitGame;
	private GameObject curExitGame;
	
	void Start()
	{
		isPlayLogo = true;
		isPlayBtnIn = false;
		isPlayBtnOut = false;
		// modelType is static and may still hold a choice from an earlier visit. Without this
		// reset, Update would switch screens as soon as no out animation is playing.
		modelType = 0;
		
		// Without a profile, the audio flags keep their static values and isGuideInGame stays
		// false.
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isBuyGame == false)
			{
				isGuideInGame = true;
			}
			
			isPlayMusic = StaticInfo.Profile.isPlayMusic;
			isPlaySound = StaticInfo.Profile.isPlaySound;
  			isOpenEffect = StaticInfo.Profile.isOpenEffect;
		}
		
		// An existing audio controller is reused. Otherwise one is loaded from Resources and
		// renamed so this same Find locates it next time.
		acObj = GameObject.Find("AudioControlUI");
		if(acObj == null){
	  		acObj = (GameObject)Instantiate(Resources.Load("UI/AudioControlUI"));
	  		acObj.name = "AudioControlUI";
	  		acObj.transform.position = new Vector3(0, 0, -10);
		}
		
		ac = acObj.GetComponent<AudioControlUI>();
   		ac.Init("BMG1");
  		// Source 0 is left without a clip here, and Update gives it clips[0] only after the
  		// buttons have slid in.
  		ac.source[0].clip = null;
	}
	
	/// <summary>
	/// Built once the buttons have slid in when the player comes back after 3 days or more. The
	/// coins are credited when the panel is built, and differDay and the saved day are reset so
	/// that the same absence is not credited again.
	/// </summary>
	private void CreatePushReward()
	{
		// The guard keeps a single panel, so one panel credits coins only once.
		if(curPushReward == null){
			curPushReward = (GameObject)Instantiate(pushReward);
			curPushReward.transform.position = parent.transform.position + new Vector3(0, 0, -30);
			curPushReward.transform.parent = parent.transform;
			UIButton tempUIButton = curPushReward.GetComponent<UIButton>();
			tempUIButton.scriptWithMethodToInvoke = this;
			tempUIButton.methodToInvoke = "EZPushRewardReturn";
			
			GameObject newMarketingObj = curPushReward.transform.GetChild(0).gameObject;
			SpriteText tempRewardText = newMarketingObj.transform.FindChild("MarketingFont").GetComponent<SpriteText>();
			// differDay 3 gives 1000 coins and 4 gives 1500. Anything else, such as 5 or 10, gives
			// 2000. The caller enters only with differDay of 3 or more.
			if(StaticInfo.differDay == 3)
			{
				tempRewardText.Text = "Coin * 1000";
				StaticInfo.Profile.Coins += 1000;
			}
			else if(StaticInfo.differDay == 4)
			{
				tempRewardText.Text = "Coin * 1500";
				StaticInfo.Profile.Coins += 1500;
			}
			else
			{
				tempRewardText.Text = "Coin * 2000";
				StaticInfo.Profile.Coins += 2000;
			}
			StaticInfo.differDay = 0;
			// Only the day of month, 1 to 31, is stored, not the month or year.
			StaticInfo.Profile.day = DateTime.Now.Day;
			FileOperation.SaveProfile();
		}
	}
	
	/// <summary>
	/// Bound by name in CreatePushReward. It destroys the panel and clears the field. The reward
	/// does not return, because differDay is already 0.
	/// </summary>
	private void EZPushRewardReturn()
	{
		if(curPushReward != null){
			Destroy(curPushReward);
			curPushReward = null;
		}
	}

	/// <summary>
	/// Each frame runs a fixed sequence: logo and car, then the delayed logo sound, then the
	/// buttons in, then the music, guide tips and return reward. After that come the button exit
	/// and the screen switch.
	/// </summary>
	void Update () {
		// Example: 1.199 + 0.001 reaches 1.2, which clamps and flips the direction. On the way
		// down, 1.001 - 0.001 reaches 1.0 and flips it back.
		if(isPlayButtonScale){
		    	playButtonScale += 0.001f;
		    	if(playButtonScale >= 1.2f){
			   		playButtonScale = 1.2f;
			   		isPlayButtonScale = false;
		    	}
	   	}else{
		    	playButtonScale -= 0.001f;
		    	if(playButtonScale <= 1.0f){
			    	playButtonScale = 1.0f;
			   	 	isPlayButtonScale = true;
		    	}
	   	}
	   
	   	playButton.transform.localScale = new Vector3(playButtonScale, playButtonScale, 1);
    	
  	// Waits until the CoverCar clip is not playing, then starts the car move. The logo clip is
  	// started only in the English edition, so in other editions the button phase below can begin
  	// in the same frame.
  	if(isPlayLogo){
   		if(!coverCar.animation.IsPlaying("CoverCar")){
   			coverCar.animation.Play("CoverCarMove");
			if(StaticInfo.isEnglishEdition){
   				coverLogo1.animation.Play("CoverLogo1");
			}
			ac.GetSource("Eff2").PlayOneShot(audioClips[0]);
   			isPlayLogo = false;
   			isPlayBtnIn = true;
  		}
  	}
   
  		if(isPlayBtnIn){
		   
			// The sound plays in the first frame past 0.6 s, and the flag stops it from repeating.
			// If the logo animation ends sooner, the phase closes and this sound is not played.
			if(islogo2SoundPlay){
				logo2SoundTime += Time.deltaTime;
		 		if(logo2SoundTime > 0.6f){
		   			islogo2SoundPlay = false;
		   			ac.GetSource("Eff1").PlayOneShot(audioClips[1]);
		 		}
			}
		 
			if(!coverLogo1.animation.IsPlaying("CoverLogo1"))
			{
		   		coverBtn.animation.Play("CoverBtnIn");
		  		isPlayBtnIn = false;
		  		isBGMPlay = true;
			}
  		}
  
  		// Runs once, after the button-in animation ends. Clearing isBGMPlay at the end keeps the
  		// tips and reward from being created again.
  		if(isBGMPlay && !coverBtn.animation.IsPlaying("CoverBtnIn"))
		{
			if(StaticInfo.isGuideReward)
			{
				GameObject nextGuide = (GameObject)Instantiate(guideTip);
				// This tip gets a fixed world position and is not parented, unlike the purchase
				// guide below.
				nextGuide.transform.position = new Vector3(20.0f, 2.0f, 10.0f);
			}
			
			
			
			if(isGuideInGame){
				GameObject curGameGuideObj = (GameObject)Instantiate(guideTip);
			    curGameGuideObj.transform.position = new Vector3(16, -15, 10);
			   	curGameGuideObj.transform.parent = parent.transform;
			   
			   	SpriteText curGameGuide = curGameGuideObj.transform.GetChild(0).GetComponent<SpriteText>();
			   	// The English edition also changes spacing and size to fit its label. The other
			   	// edition only sets its own text.
			   	if(StaticInfo.isEnglishEdition){
				   	curGameGuide.characterSpacing = 0.9f;
			      	curGameGuide.SetCharacterSize(2.3f);
			   		curGameGuide.Text = "Start";
			   	}else{
			   		curGameGuide.Text = "点击进入";
			   	}
		  	}
		  	
		  	// CreatePushReward sets differDay back to 0, so this check fails on later visits.
		  	if(StaticInfo.differDay >= 3)
		  	{
		  		CreatePushReward();
		  	}
		  	
		  	ac.source[0].clip = ac.clips[0];
			isBGMPlay = false;
		}
  
  		// Set by EZBtn1, EZBtn2 or EZBtn3. The out animation starts here, and the check below
  		// waits for it to end.
  		if(isPlayBtnOut){
   			coverBtn.animation.Play("CoverBtnOut");
  			isPlayBtnOut = false;
  		}
  
  		// Play only Theme Music
  		ac.Play("BMG1");
  
  		// Each branch stops all audio, destroys the prefab held in LeavePrefabs.curPrefabs and
  		// instantiates the next screen. A LeavePrefabs object must exist in the scene, or
  		// GetComponent is called on null.
  		if(!coverBtn.animation.IsPlaying("CoverBtnOut")){
  			if(modelType != 0){
  				if(modelType == 1)
  				{
	 				ac.StopAll();
	 				LeavePrefabs tempLeavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				 	Destroy(tempLeavePrefabs.curPrefabs);
			 		GameObject tempSelectMapPrefabs = (GameObject)Instantiate(tempLeavePrefabs.selectMapPrefabs);
			 		// The instance is renamed without "(Clone)" and stored as curPrefabs, so the
			 		// next switch destroys it in turn. UIFixer is then applied to it.
			 		tempSelectMapPrefabs.name = "SelectMapPrefabs";
			 		tempLeavePrefabs.curPrefabs = tempSelectMapPrefabs;
			 		tempLeavePrefabs.UIFixer(tempSelectMapPrefabs);
   				}
   				else if(modelType == 2)
   				{
   					ac.StopAll();
	 				LeavePrefabs tempLeavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				 	Destroy(tempLeavePrefabs.curPrefabs);
			 		GameObject tempSelectMapPrefabs = (GameObject)Instantiate(tempLeavePrefabs.selectMapPrefabs);
			 		tempSelectMapPrefabs.name = "SelectMapPrefabs";
			 		tempLeavePrefabs.curPrefabs = tempSelectMapPrefabs;
			 		tempLeavePrefabs.UIFixer(tempSelectMapPrefabs);
   				}
   				else if(modelType == 3)
   				{
   				
   					ac.StopAll();
	 				LeavePrefabs tempLeavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
				 	Destroy(tempLeavePrefabs.curPrefabs);
			 		GameObject tempCarGaragePrefabs = (GameObject)Instantiate(tempLeavePrefabs.carGaragePrefabs);
			 		tempCarGaragePrefabs.name = "CarGaragePrefabs";
			 		tempLeavePrefabs.curPrefabs = tempCarGaragePrefabs;
			 		tempLeavePrefabs.UIFixer(tempCarGaragePrefabs);
   				}
   				else if(modelType == 4)
   				{
   				}
  			}
  		}
  		
		// On Android, Escape is the back key. CreateExitGame's guard means repeated presses keep a
		// single dialog.
		if(Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                CreateExitGame();
            }
         
        }
	}

	/// <summary>
	/// Ignored while the guide reward is active. Otherwise it starts the out animation and requests
	/// the map select screen.
	/// </summary>
	void EZBtn1(){
		if(StaticInfo.isGuideReward){
			return;
		}

  		isPlayBtnOut = true;
  		modelType = 1;
  		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZBtn2(){
		
		// Blocked when the game is not bought or any of the three guide flags is set. With no
		// profile, both checks pass.
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isBuyGame == false){
				return;
			}
		}
		
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3)
			{
				return;
			}
		}
  		isPlayBtnOut = true;
  		modelType = 2;
  		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	void EZBtn3(){
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isBuyGame == false){
				return;
			}
		}
		
		// While the guide reward is active, the garage opens even if guide flags are set, because
		// this returns before the flag check below.
		if(StaticInfo.isGuideReward)
		{
			isPlayBtnOut = true;
  			modelType = 3;
  			ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
  			return;
		}
		
		if(StaticInfo.Profile != null)
		{
			if(StaticInfo.Profile.isGudie1 || StaticInfo.Profile.isGudie2 || StaticInfo.Profile.isGudie3)
			{
				return;
			}
		}
  		isPlayBtnOut = true;
  		modelType = 3;
  		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZSetup()
	{
		// Builds the settings panel once and binds its Return, Music, Sound and Effect children by
		// name. The first child of each toggle is a check mark that uses alpha 1 for on and alpha
		// 0 for off.
		if(curCoverSetup == null){
			curCoverSetup = (GameObject)Instantiate(coverSetup);
		    curCoverSetup.transform.parent = parent.transform;
		 
			UIButton newCoverSetupUIButton = curCoverSetup.transform.FindChild("Return").GetComponent<UIButton>();
		 	newCoverSetupUIButton.scriptWithMethodToInvoke = this;
		    newCoverSetupUIButton.methodToInvoke = "EZSetupReturn";
		 
	   	 	GameObject newMusic = curCoverSetup.transform.FindChild("Music").gameObject;
		 	newCoverSetupUIButton = newMusic.GetComponent<UIButton>();
		 	newCoverSetupUIButton.scriptWithMethodToInvoke = this;
		 	newCoverSetupUIButton.methodToInvoke = "EZSetupMusic";
		 	curMusicSureObj = newMusic.transform.GetChild(0).gameObject;
		 	if(isPlayMusic){
		   		curMusicSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		 	}else{
		   		curMusicSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		 	}
		 
			GameObject newSound = curCoverSetup.transform.FindChild("Sound").gameObject;
		 	newCoverSetupUIButton = newSound.GetComponent<UIButton>();
		 	newCoverSetupUIButton.scriptWithMethodToInvoke = this;
		 	newCoverSetupUIButton.methodToInvoke = "EZSetupSound";
		 	curSoundSureObj = newSound.transform.GetChild(0).gameObject;
		 	if(isPlaySound){
		   		curSoundSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		 	}else{
		   		curSoundSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		 	}
		 
			GameObject newEffect = curCoverSetup.transform.FindChild("Effect").gameObject;
		 	newCoverSetupUIButton = newEffect.GetComponent<UIButton>();
		 	newCoverSetupUIButton.scriptWithMethodToInvoke = this;
		 	newCoverSetupUIButton.methodToInvoke = "EZSetupEffect";
		 	curEffectSureObj = newEffect.transform.GetChild(0).gameObject;
		 	if(isOpenEffect){
		   		curEffectSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		 	}else{
		   		curEffectSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		 	}
		}
		// The click sound plays even when the panel was already open.
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZSetupMusic()
	{
	
		OpenMusic();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZSetupSound()
	{
		OpenSound();
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZSetupEffect()
	{
		// Flips the flag, updates the check mark and saves. curEffectSureObj exists only after
		// EZSetup has built the panel.
		if(isOpenEffect){
			isOpenEffect = false;
		}else{
			isOpenEffect = true;
		}
		
		if(isOpenEffect){
		   curEffectSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
		}else{
		   curEffectSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
		}
		if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.isOpenEffect = isOpenEffect;
			FileOperation.SaveProfile();
		}
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void OpenMusic()
	{
		// ac.SetMusic receives the value from before the flip, so turning music off passes true.
		// The flag and check mark then take the new state, which is saved and copied again by
		// ChangeMusicValue.
		if(isPlayMusic){
		   ac.SetMusic(isPlayMusic);
		   curMusicSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	       isPlayMusic = false;
	  	}else{
		  ac.SetMusic(isPlayMusic);
		  curMusicSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	      isPlayMusic = true;
	  	}
	  	if(StaticInfo.Profile != null)
		{
			StaticInfo.Profile.isPlayMusic = isPlayMusic;
	    	FileOperation.SaveProfile();
		}
	  	ChangeMusicValue();
	}
	
	private void OpenSound()
	{
		// Same pattern as OpenMusic: ac.SetSound gets the old value before isPlaySound flips.
		if(isPlaySound){
			ac.SetSound(isPlaySound);
		    curSoundSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
	        isPlaySound = false;
	    }else{
	     	ac.SetSound(isPlaySound);
		 	curSoundSureObj.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
	     	isPlaySound = true;
	    }
	    if(StaticInfo.Profile != null)
		{
	    	StaticInfo.Profile.isPlaySound = isPlaySound;
	    	FileOperation.SaveProfile();
		}
	    ChangeMusicValue();
	}
	
	/// <summary>
	/// Copies both audio flags into the profile without saving. Both callers have already saved.
	/// </summary>
	private void ChangeMusicValue()
	{
		if(StaticInfo.Profile != null)
		{
	    	StaticInfo.Profile.isPlayMusic = isPlayMusic;
	    	StaticInfo.Profile.isPlaySound = isPlaySound;
		}
	}
	
	private void EZSetupReturn()
	{
		 // Destroys the settings panel. Its check mark fields still point at the destroyed objects
		 // until EZSetup builds a new panel.
		 if(curCoverSetup != null){
	    	Destroy(curCoverSetup);
	     	curCoverSetup = null;
	     }
	     
	     ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZExit(){
		
		CreateExitGame();
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	private void EZCoverHelp()
	{
		CreateCoverHelp();
	}
	
	private void CreateCoverHelp()
	{
		if(curCoverHelp == null){
			curCoverHelp = (GameObject)Instantiate(coverHelp);
			// The help panel sits 15 units along negative z from parent, half the reward panel's
			// 30.
			curCoverHelp.transform.position = parent.transform.position + new Vector3(0, 0, -15);
			curCoverHelp.transform.parent = parent.transform;
			UIButton newUIButton = curCoverHelp.transform.FindChild("Return").GetComponent<UIButton>();
			newUIButton.scriptWithMethodToInvoke = this;
		 	newUIButton.methodToInvoke = "EZHelpReturn";
		}
	}
	
	private void EZHelpReturn()
	{
		if(curCoverHelp != null){
			Destroy(curCoverHelp);
			curCoverHelp = null;
		}
	}
	
	/// <summary>
	/// Public so other code can open the dialog. Unlike the other popups, it is placed at a fixed
	/// position and not parented.
	/// </summary>
	public void CreateExitGame(){
		if(curExitGame == null){
			curExitGame = (GameObject)Instantiate(exitGame);
			curExitGame.transform.position = new Vector3(0, 0, -10);
			SpriteText exitFont = curExitGame.transform.FindChild("ExitFont").GetComponent<SpriteText>();
			exitFont.Text = "是否退出游戏？";
	
			UIButton exitYes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			exitYes.scriptWithMethodToInvoke = this;
			exitYes.methodToInvoke = "EZExitYes";
			
			UIButton exitNo = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			exitNo.scriptWithMethodToInvoke = this;
			exitNo.methodToInvoke = "EZExitNo";
		}
	}
	
	public void DestroyExitGame(){
	
		if(curExitGame != null){
			Destroy(curExitGame);
			curExitGame = null;
		}
	}
	
	public void EZExitYes(){
		if(Application.platform == RuntimePlatform.Android)
	    {
	     	// The analytics pause call is made only on Android.
	     	TestTalkingData.OnPause();
	    }
	
  		DateTime	curTime = System.DateTime.Now;
  		if(StaticInfo.Profile != null)
  		{
  			// Records today's day of month in the profile and saves it before Application.Quit.
  			StaticInfo.Profile.day = curTime.Day;
  			FileOperation.SaveProfile();
  		}
  		
		Application.Quit();
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
	public void EZExitNo(){
		// Clearing the field inside DestroyExitGame lets CreateExitGame open a new dialog later.
		DestroyExitGame();
		
		ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
	}
	
}
