/*
 * Runs the failure panel. At start it picks one of three promotions at random, places the arrow at
 * x -6, 6 or 10 and sets the tip text; Update then moves the arrow between its start height and
 * 1.5 units below. The three EZEndFrame handlers set lastScene to "CarGarage" and start a scene
 * change with the same loading setup as EndEvent.
 */
using UnityEngine;

public class EndFailLogic : MonoBehaviour {
	
	public EndInit init;
	private int marketingPropsID;
	public SpriteText failTip;
	public GameObject failArrows;
	private bool isfailArrowsMove;
	private bool isfailArrowsLoop = true;
	private float failArrowsMin;
	private float failArrowsMax;

	// Use this for initialization
	void Start () {
		// The int Random.Range excludes its max, so 3 picks one of the three promotions.
		marketingPropsID = Random.Range(0, 3);
		Vector3 arrowsPos = failArrows.transform.position;
		// The English text is the same in all three cases; only the other text changes per
		// promotion.
		switch (marketingPropsID) {
		case 0:
			failArrows.transform.position = new Vector3(-6, arrowsPos.y, arrowsPos.z);
			if (StaticInfo.isEnglishEdition) {
				failTip.Text = "Never give up, you are the best！";
			} else {
				failTip.Text = "亲，深红跑车现在5折优惠！赶快抢购！";
			}
			break;
		case 1:
			failArrows.transform.position = new Vector3(6, arrowsPos.y, arrowsPos.z);
			if (StaticInfo.isEnglishEdition) {
				failTip.Text = "Never give up, you are the best！";
			} else {
				failTip.Text = "使用火箭喷射器可以帮助您通关游戏！";
			}
			break;
		case 2:
			failArrows.transform.position = new Vector3(10, arrowsPos.y, arrowsPos.z);
			if (StaticInfo.isEnglishEdition) {
				failTip.Text = "Never give up, you are the best！";
			} else {
				failTip.Text = "立刻获得无敌护盾，无视障碍免疫闪电！";
			}
			break;
		default:
			break;
		}
		isfailArrowsMove = true;
		// The bounds are taken after the x move, which keeps y, so the range runs from the arrow's
		// height down by 1.5 units.
		failArrowsMin = failArrows.transform.position.y - 1.5f;
		failArrowsMax = failArrows.transform.position.y;
		Debug.Log("failArrowsMin = " + failArrowsMin);
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves 0.02 units along the arrow's local right axis and reverses once world y
		// passes a bound, so about 75 frames pass each way. The turn-around depends on that axis
		// having a y component.
		if (isfailArrowsMove) {
			if (isfailArrowsLoop) {
				failArrows.transform.Translate(Vector3.right * 0.02f);
				if (failArrows.transform.position.y <= failArrowsMin) {
					isfailArrowsLoop = false;
				}
			} else {
				failArrows.transform.Translate(Vector3.right * -0.02f);
				if (failArrows.transform.position.y >= failArrowsMax) {
					isfailArrowsLoop = true;
				}
			}
		}
	}
	
	/// <summary>
	/// EZEndFrame2 and EZEndFrame3 both lead to scene 3; this one leads to scene 10.
	/// </summary>
	void EZEndFrame1() {
		UISkip.lastScene = "CarGarage";
		LoadingInit.loadType = 3;
		UISkip.curScene = 10;
		ChangeLoading();
		System.GC.Collect();
	}
	
	void EZEndFrame2() {
		UISkip.lastScene = "CarGarage";
		LoadingInit.loadType = 3;
		UISkip.curScene = 3;
		ChangeLoading();
		System.GC.Collect();
	}
	
	void EZEndFrame3() {
		UISkip.lastScene = "CarGarage";
		LoadingInit.loadType = 3;
		UISkip.curScene = 3;
		ChangeLoading();
		System.GC.Collect();
	}
	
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
}
