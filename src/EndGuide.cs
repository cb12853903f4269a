/*
 * Shows a guide finger on the end screen after a win on map 0, level 2, when init.IsShowFinger()
 * allows it. While that finger exists after a win, it turns EndEvent's buttons off every frame,
 * and EndEvent reads the finger through GetCurFinger.
 */
using UnityEngine;

public class EndGuide : MonoBehaviour {

	public EndEvent eEvent;
	public EndInit init;
	public GameObject finger;
	private GameObject curFinger;

	// Use this for initialization
	void Start () {
		if (StaticInfo.Profile != null) {
			if (StaticInfo.Profile.isGuideBuyJump) {

			}
		}
	}

	// Update is called once per frame
	void Update () {
		if (curFinger != null) {
			if (init.isWin) {
				eEvent.isBtnEffective = false;
			}
		}
		if (init.IsShowFinger()) {
			// CreateFinger can leave curFinger null, so it is retried every frame while
			// IsShowFinger() stays true.
			if (curFinger == null) {
				CreateFinger();
			}
		}
	}
	
	public void CreateFinger() {
		int mapTypeId = SelectMapInit.mapTypeId;
		int levelId = SelectLevelInit.levelId;
		if (mapTypeId == 0 && levelId == 2 && init.isWin) {
			curFinger = (GameObject)Instantiate(finger);
			curFinger.transform.position = new Vector3(-8f, 3.5f, -22.5f);
		}
	}
	
	public GameObject GetCurFinger() {
		return curFinger;
	}
}
