/*
 * Reports one tutorial step through TestTalkingData, with count, set by GuideGame right after it
 * instantiates a prompt, picking the step. Start sends the begin event and Update sends a fail
 * event once destroyTime seconds pass with this object still present, while GuideGame sends the
 * completion. Steps 0 to 3 are reported only on level 97, steps 4 and 5 only on level 98, and
 * nothing is sent when the profile has isBuyGame set.
 */
using UnityEngine;

public class GuideTalking : MonoBehaviour {
	/// <summary>
	/// Assigned from code, not the inspector; a count outside 0 to 5 sends no event.
	/// </summary>
	[HideInInspector]
	public int count;
	public float destroyTime;
	
	private float curTime;
	private bool isFailPending=true;
	
	/// <summary>
	/// Runs after GuideGame has set count, since Unity calls Start later than Instantiate returns.
	/// </summary>
	void Start () {
		switch(count){
			case 0:
				if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
			        TestTalkingData.MissionBegin("新手教程跳跃1");
			    }
			    break;
			case 1:
			    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
			        TestTalkingData.MissionBegin("新手教程跳跃2");
			    }
			    break;
		    case 2:
			    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
			        TestTalkingData.MissionBegin("新手教程加速1");
			    }
			    break;
			case 3:
			    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
			        TestTalkingData.MissionBegin("新手教程加速2");
			    }
			    break;
		    case 4:
			    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 98){
			        TestTalkingData.MissionBegin("新手教程火箭按钮");
			    }
			    break;
			case 5:
			    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 98){
			        TestTalkingData.MissionBegin("新手教程加速3");
			    }
			    break;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// The fail event fires once, when destroyTime has elapsed with the prompt still shown.
		if(isFailPending){
			// Time.deltaTime is scaled, so the fail timer does not advance while Time.timeScale is
			// 0.
			curTime += Time.deltaTime;
			if(curTime >= destroyTime){
				// Cleared before the switch, so the fail check stops even when count matches no
				// case.
				isFailPending=false;
				switch(count){
					case 0:
					    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
					        TestTalkingData.MissionFailed("新手教程跳跃1","没有操作");
				        }
						break;
					case 1:
					    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
					        TestTalkingData.MissionFailed("新手教程跳跃2","没有操作");
					    }
						break;
					case 2:
					    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
					        TestTalkingData.MissionFailed("新手教程加速1","没有操作");
					    }
						break;
					case 3:
					    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 97){
					        TestTalkingData.MissionFailed("新手教程加速2","没有操作");
					    }
						break;
					case 4:
					    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 98){
					        TestTalkingData.MissionFailed("新手教程火箭按钮","没有操作");
					    }
						break;
					case 5:
					    if(!StaticInfo.Profile.isBuyGame && StaticInfo.SelectedLevelIndex == 98){
					        TestTalkingData.MissionFailed("新手教程加速3","没有操作");
					    }
						break;
				}
			}
		}
	
	}
}
