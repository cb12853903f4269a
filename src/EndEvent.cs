/*
 * Handles the buttons and keys of the end-of-level screen, sending each press to a scene change, a
 * guide step, a reward or the exit dialog. Many handlers follow one pattern. They play the "Eff1"
 * clip through init.ac, set the static LoadingInit.loadType and UISkip.curScene, and call
 * ChangeLoading, which hides init.endCamera and spawns the loading prefab. isBtnEffective is
 * shared state: EZRewardTip and Button("unlock") set it true, Button("lock") sets it false, and
 * EndGuide clears it while its finger is shown after a win. The main navigation handlers also
 * reset Time.timeScale and request a garbage collection after starting the load.
 */
using UnityEngine;
using System;

public class EndEvent : MonoBehaviour {
	public EndInit init;
	public EndGuide eGuide;
	/// <summary>
	/// Gate for the main navigation and share handlers. It starts false unless set in the
	/// Inspector, so those presses do nothing until EZRewardTip or Button("unlock") sets it.
	/// </summary>
	public bool isBtnEffective = false;
	public GameObject exitGame;
	/// <summary>
	/// The open exit dialog, or null when none is open; CreateExitGame checks it so at most one
	/// dialog exists.
	/// </summary>
	private GameObject curExitGame;

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
		// Unity maps the Android back button to KeyCode.Escape, so on Android this opens the exit
		// dialog; repeat presses add nothing while one is open.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown(KeyCode.Escape)) {
				CreateExitGame();
			}
		}
		
		// This check has no platform guard, so pressing A anywhere asks init to create a repeat
		// reward for this component.
		if (Input.GetKeyDown(KeyCode.A)) {
			init.CreateRepeatReward(this);
		}
	}

	/// <summary>
	/// With modelType 2 it loads scene 4. Otherwise it calls init.NextLevelValuo after a win and
	/// then loads scene 1. Both paths use loadType 3.
	/// </summary>
	void EZSelectLevel() {
		if (!isBtnEffective) {
			return;
		}

		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		
		if (CoverEvent.modelType == 2) {
			LoadingInit.loadType = 3;
			UISkip.curScene = 4;
			ChangeLoading();
		} else {
			if (init.isWin) {
				init.NextLevelValuo();
			}
			LoadingInit.loadType = 3;
			UISkip.curScene = 1;
			ChangeLoading();
		}
		
		Time.timeScale = 1.0f;
		System.GC.Collect();
		
	}
	
	void EZCarGarage() {
		// The purchase check only runs when a profile is loaded; with a null profile the press
		// goes on to the isBtnEffective gate.
		if (StaticInfo.Profile != null) {
			if (!StaticInfo.Profile.isBuyGame) {
				return;
			}
		}
		if (!isBtnEffective) {
			return;
		}
		
		LoadingInit.loadType = 0;
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);

		if (CoverEvent.modelType == 2) {
			LoadingInit.loadType = 3;
			UISkip.curScene = 6;
			ChangeLoading();
		} else {
			if (init.isWin) {
				init.NextLevelValuo();
			}
			LoadingInit.loadType = 3;
			UISkip.curScene = 6;
			ChangeLoading();
		}
	
		Time.timeScale = 1.0f;
		System.GC.Collect();
	}

	/// <summary>
	/// Unlike the other navigation handlers it leaves UISkip.curScene unchanged and loads with
	/// loadType 0. On Android it also passes the level name to TestTalkingData.MissionBegin again.
	/// </summary>
	void EZRestart() {
		if (!isBtnEffective) {
			return;
		}
		
		LoadingInit.loadType = 0;
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		
		Time.timeScale = 1.0f;
		ChangeLoading();
		System.GC.Collect();
		
		if (Application.platform == RuntimePlatform.Android) {
			// The level name is a map prefix plus levelId; for example, mapTypeId 1 with levelId 5
			// gives "海滩5". Any other mapTypeId leaves the previous StaticTalkingData.levelName in
			// place.
			if (SelectMapInit.mapTypeId == 0) {
				StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
			} else if (SelectMapInit.mapTypeId == 1) {
				StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
			} else if (SelectMapInit.mapTypeId == 2) {
				StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
			}
			
			TestTalkingData.MissionBegin(StaticTalkingData.levelName);
		}
	}
	
	void EZRMB() {
		if (StaticInfo.Profile != null) {
			if (!StaticInfo.Profile.isBuyGame) {
				return;
			}
		}

		// This runs before the isBtnEffective check, so it still works after EndGuide has disabled
		// the buttons while its finger is shown.
		if (eGuide.GetCurFinger() != null) {
				StaticInfo.isGuideBuyJump = true;
				LoadingInit.loadType = 3;
				UISkip.curScene = 3;
				ChangeLoading();
			}
		if (!isBtnEffective) {
			return;
		}
		
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		
		if (CoverEvent.modelType == 2) {
			LoadingInit.loadType = 3;
			UISkip.curScene = 6;
			ChangeLoading();
		} else {
			if (init.isWin) {
				init.NextLevelValuo();
			}
			LoadingInit.loadType = 3;
			UISkip.curScene = 6;
			ChangeLoading();
		}
		
		Time.timeScale = 1.0f;
		System.GC.Collect();
	}
	
	void EZNext() {
		if (!isBtnEffective) {
			return;
		}
		
		// NextLevel's loss branch and final load branch call ChangeLoading without setting a
		// loadType, so the 0 set here is what they use.
		LoadingInit.loadType = 0;
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		
		NextLevel();
	}
	
	void EZRanking() {
		if (CoverEvent.modelType == 2) {
			LoadingInit.loadType = 3;
			UISkip.curScene = 8;
			ChangeLoading();
		}
	}

	/// <summary>
	/// Public, so callers other than EZNext get whatever loadType is already set on the branches
	/// that set none. With modelType 2 it goes to scene 8, and after a loss it reloads. After a win
	/// it calls NextLevelValuo and then checks the flags. If isEnoughStarOpenLevel is false it
	/// loads scene 1. If isTempLockNextTip is set it shows guide tip 4 without a scene change.
	/// Otherwise it loads.
	/// </summary>
	public void NextLevel() {
		if (CoverEvent.modelType == 2) {
			LoadingInit.loadType = 3;
			UISkip.curScene = 8;
			ChangeLoading();
		} else {
			if (!init.isWin) {
				ChangeLoading();
				if (Application.platform == RuntimePlatform.Android) {
					if (SelectMapInit.mapTypeId == 0) {
						StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
					} else if (SelectMapInit.mapTypeId == 1) {
						StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
					} else if (SelectMapInit.mapTypeId == 2) {
						StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
					}
					
					TestTalkingData.MissionBegin(StaticTalkingData.levelName);
				}
			} else {
				init.NextLevelValuo();
				if (!init.isEnoughStarOpenLevel) {
					LoadingInit.loadType = 3;
					UISkip.curScene = 1;
					ChangeLoading();
					if (Application.platform == RuntimePlatform.Android) {
						if (SelectMapInit.mapTypeId == 0) {
							StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
						} else if (SelectMapInit.mapTypeId == 1) {
							StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
						} else if (SelectMapInit.mapTypeId == 2) {
							StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
						}
						
						TestTalkingData.MissionBegin(StaticTalkingData.levelName);
					}
				} else {
					if (init.isTempLockNextTip) {
						// No loading starts on this path, yet the timeScale reset and the
						// collection below still run.
						init.CreateGuideTip(4);
					} else {
						ChangeLoading();
						if (Application.platform == RuntimePlatform.Android) {
							if (SelectMapInit.mapTypeId == 0) {
								StaticTalkingData.levelName = "城镇" + SelectLevelInit.levelId.ToString();
							} else if (SelectMapInit.mapTypeId == 1) {
								StaticTalkingData.levelName = "海滩" + SelectLevelInit.levelId.ToString();
							} else if (SelectMapInit.mapTypeId == 2) {
								StaticTalkingData.levelName = "沙漠" + SelectLevelInit.levelId.ToString();
							}
							
							TestTalkingData.MissionBegin(StaticTalkingData.levelName);
						}
					}
				}
			}
		}
		
		// Time.timeScale is global and survives scene loads, so it is set back to 1 here so the
		// next scene does not inherit a paused or slowed clock.
		Time.timeScale = 1.0f;
		System.GC.Collect();
	}
	
	/// <summary>
	/// Closing this reward tip is what switches the gated buttons on.
	/// </summary>
	void EZRewardTip() {
		init.CreateGuideLevel();
		init.DestroyEndRewardTip();
		isBtnEffective = true;
	}

	void EZGuideRewardTip() {
		init.DestroyEndRewardTip();
		init.CreateGuideTip(1);
	}
	
	void EZGuideJFDRewardTip() {
		
		init.DestroyEndRewardTip();
		init.CreateGuideJFDRewardTip2();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
	}
	
	void EZGuideJFDBuyYes() {
		
	}
	
	void EZGuideJFDBuyNo() {
		
	}
	
	void EZGuideTip1() {		
		LoadingInit.loadType = 3;
		UISkip.curScene = 5;
		ChangeLoading();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	void EZGuideTip3() {
				
		StaticInfo.isGuideReward = true;
		LoadingInit.loadType = 3;
		UISkip.curScene = 4;
		ChangeLoading();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	void EZGuideTip4() {
		// Found by object name, so the guide tip must keep the name "EndGuideTip" for this button
		// to close it.
		GameObject guideTipEnd = GameObject.Find("EndGuideTip");
		if (guideTipEnd != null) {
			Destroy(guideTipEnd);
			guideTipEnd = null;
		}
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
	}
	
	void EZGuideTip5() {
		StaticInfo.isGuideUpgrade = true;
		FileOperation.SaveProfile();
		UISkip.lastScene = "SelectLevel";
		LoadingInit.loadType = 3;
		UISkip.curScene = 5;
		ChangeLoading();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	void EZGuideTip6() {
		StaticInfo.isGuideBuyFly = true;
		FileOperation.SaveProfile();
		UISkip.lastScene = "SelectLevel";
		LoadingInit.loadType = 3;
		UISkip.curScene = 2;
		ChangeLoading();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	void EZGuideTip7() {
		// Clears and saves the profile flag before setting the StaticInfo flag of the same name;
		// EZGuideTip8 uses the same order.
		StaticInfo.Profile.isGuideBuyRocket = false;
		FileOperation.SaveProfile();
		StaticInfo.isGuideBuyRocket = true;
		UISkip.lastScene = "SelectLevel";
		LoadingInit.loadType = 3;
		UISkip.curScene = 3;
		ChangeLoading();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	void EZGuideTip8() {
		StaticInfo.Profile.isGuideBuyMoney = false;
		FileOperation.SaveProfile();
		StaticInfo.isGuideBuyMoney = true;
		RMBInit.typeOrder = 1;
		UISkip.lastScene = "SelectLevel";
		LoadingInit.loadType = 3;
		UISkip.curScene = 3;
		ChangeLoading();
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	void EZGuideTip9() {
		
		// Same finger-driven jump as in EZRMB. lastScene and the sound run whether or not a finger
		// exists.
		if (eGuide.GetCurFinger() != null) {
				StaticInfo.isGuideBuyJump = true;
				LoadingInit.loadType = 3;
				UISkip.curScene = 3;
				ChangeLoading();
			}
			UISkip.lastScene = "SelectLevel";
		init.ac.GetSource("Eff1").PlayOneShot(init.ac.clips[init.ac.GetAudioClip("Eff1")]);
		System.GC.Collect();
	}
	
	public void EZGuideTip10() {
		StaticInfo.isGuideReward = true;
		LoadingInit.loadType = 3;
		UISkip.curScene = 7;
		ChangeLoading();
		System.GC.Collect();
	}

	/// <summary>
	/// Turns off the end camera hierarchy and spawns the loading prefab at x 1000. The loading line
	/// is widened only when the screen is wider than 5:3: its x scale becomes width/800, capped at
	/// 1.08. For example, 854x480 gives 1.0675 and 1920x1080 gives 1.08. At 5:3 or narrower the
	/// line keeps its prefab scale.
	/// </summary>
	private void ChangeLoading() {
		init.endCamera.SetActiveRecursively(false);
		GameObject loadingSys = (GameObject)Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
		loadingSys.transform.position = new Vector3(1000, 0, 0);
		loadingSys.name = "LoadingPrefabs";
		GameObject line = loadingSys.transform.FindChild("Loading_Line").gameObject;
		float w = Screen.width * 1.0f / Screen.height;
		if (w > 1.6666666f) {
			w = Screen.width * 1.0f / 800;
			if (w > 1.08f) {
				w = 1.08f;
			}
			line.transform.localScale = new Vector3(w, 1, 1);
		}
	}

	public void CreateExitGame() {
		if (curExitGame == null) {
			curExitGame = (GameObject)Instantiate(exitGame);
			// The buttons are bound by method-name strings, so renaming EZExitYes or EZExitNo
			// unbinds them.
			UIButton exitYes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
			exitYes.scriptWithMethodToInvoke = this;
			exitYes.methodToInvoke = "EZExitYes";
			UIButton exitNo = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
			exitNo.scriptWithMethodToInvoke = this;
			exitNo.methodToInvoke = "EZExitNo";
		}
	}
	
	public void DestroyExitGame() {
		if (curExitGame != null) {
			Destroy(curExitGame);
			curExitGame = null;
		}
	}
	
	public void EZExitYes() {
		Application.Quit();
	}
	
	public void EZExitNo() {
		DestroyExitGame();
	}
	
	void EZWeiBo() {
		if (!isBtnEffective) {
			return;
		}
		Debug.Log("WeiBo");
		// On mobile Unity writes a relative screenshot name under persistentDataPath, which is why
		// that path is the one handed to the Java class.
		Application.CaptureScreenshot("Screenshot.png");
		 
		AndroidJavaClass jc = new AndroidJavaClass("com.weibo.android.CallWeibo"); 
		AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("cwb"); 
		jo.Call("callWeiboing", Application.persistentDataPath + "/Screenshot.png"); 
	}

	/// <summary>
	/// Only "success" does anything. It adds 500 coins, refreshes the money text, removes the
	/// loading overlay and hides weiBoBtn.
	/// </summary>
	public void Weibo(string str) {
		if (str.Equals("success")) {
			StaticInfo.Profile.Coins += 500;
			init.UpdateMoneyFont();
			init.DestroyEndLoading();
			init.weiBoBtn.SetActiveRecursively(false);
		}
	}

	/// <summary>
	/// "lock" shows the loading overlay and disables the gated buttons, and "unlock" undoes both;
	/// any other string is ignored.
	/// </summary>
	public void Button(string str) {
		if (str.Equals("lock")) {
			init.CreateEndLoading();
			isBtnEffective = false;
			Debug.Log("锁死");
		} 
		if (str.Equals("unlock")) {
			init.DestroyEndLoading();
			isBtnEffective = true;
			Debug.Log("解锁");
		} 
	}
}
