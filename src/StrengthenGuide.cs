/*
 * Runs the guided tutorial on the upgrade screen. When StaticInfo.isGuideUpgrade is set at Start,
 * an overlay points at the upgrade button. That button is pulled forward and rebound to this
 * component, and its price label shows the cost of the next level for attribute 1. Tapping it
 * upgrades the attribute, clears and saves the profile's guide flag, and restores the button's
 * depth. The overlay is then swapped for a second one that rebinds the return button to go to map
 * selection. Only one overlay is tracked at a time, in curLevelGuideTip.
 */
using UnityEngine;

public class StrengthenGuide : MonoBehaviour {
    public GameObject levelGuideExit;
    public GameObject levelGuideTip;
    private GameObject curLevelGuideTip;
    public StrengthenInit init;
    public StrengthenEvent stEvent;
    public GameObject returnBtn;
    public GameObject updateBtn;
    private int orderId;
    private LeavePrefabs lp;
    private float updateBtnZ;


    void Start () {
        lp = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();

        // Clearing the flag right after showing the guide means it appears once per time the flag
        // is set.
        if(StaticInfo.isGuideUpgrade){
            CreateLevelGuide2();
            StaticInfo.isGuideUpgrade = false;
        }
    }

    void Update () {
	    if(Input.GetKeyDown(KeyCode.I)){
            CreateLevelGuide2();
        }
	}

    // Level guide
    private void CreateLevelGuide() {
        curLevelGuideTip = (GameObject)GameObject.Instantiate(levelGuideTip);
        // Sets an absolute position before parenting, unlike the other guides, which offset from
        // init.parent's position.
        curLevelGuideTip.transform.position = new Vector3(0, 0, -7);
        curLevelGuideTip.transform.parent = init.parent.transform;

        UIButton btn = curLevelGuideTip.transform.FindChild("Strengthen_Buy").GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "EZLevelBtn";
    }

    // Level guide2
    private void CreateLevelGuide2()
    {
        curLevelGuideTip = (GameObject)GameObject.Instantiate(levelGuideTip);
        curLevelGuideTip.transform.position = init.parent.transform.position + new Vector3(0, 0, -7);
        curLevelGuideTip.transform.parent = init.parent.transform;

        GameObject curFrame = curLevelGuideTip.transform.FindChild("GuideClickTip").gameObject;
        curFrame.transform.position = curLevelGuideTip.transform.position + new Vector3(12, 0, -1);

        // Saves the button's depth before pulling it to z -10, so EZLevelBtn2 can put it back.
        updateBtnZ = updateBtn.transform.position.z;
        updateBtn.transform.position = new Vector3(updateBtn.transform.position.x, updateBtn.transform.position.y, -10);
        UIButton btn = updateBtn.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "EZLevelBtn2";
        // Reads the selected car's current level for attribute 1 and shows the price at that level
        // index in levelMoney row 1. This is the attribute EZLevelBtn2 upgrades.
        int curLevel = StrengthenInit.levels[SelectPlayerInit.curSelectStrengthenCar,1];
        SpriteText text = updateBtn.transform.GetChild(0).GetComponent<SpriteText>();
        text.Text = StrengthenInit.levelMoney[1,curLevel].ToString();

        lp.UIFixer(curLevelGuideTip);
    }

    // Exit guide
    private void CreateExitGuide() {
        curLevelGuideTip = (GameObject)GameObject.Instantiate(levelGuideExit);
        curLevelGuideTip.transform.position = init.parent.transform.position + new Vector3(0, 0, -7);
        curLevelGuideTip.transform.parent = init.parent.transform;

        GameObject curFrame = curLevelGuideTip.transform.FindChild("GuideClickTip").gameObject;
        SpriteText text = curFrame.transform.GetChild(0).GetComponent<SpriteText>();
        if (StaticInfo.isEnglishEdition)
        {
            text.SetCharacterSize(1.9f);
            text.Text = "Return";
        }
        else {
            text.Text = "返回";
        }

        // Pulls the return button to z -10 and rebinds it, so the next tap goes to EZLevelExit.
        returnBtn.transform.position = new Vector3(returnBtn.transform.position.x, returnBtn.transform.position.y, -10);
        UIButton btn = returnBtn.GetComponent<UIButton>();
        btn.scriptWithMethodToInvoke = this;
        btn.methodToInvoke = "EZLevelExit";

        lp.UIFixer(curLevelGuideTip);
    }

    // Destroy level Guide
    private void DestroyLevelGuide()
    {
        // Uses Unity's object truth test, which is false both for null and for an object that has
        // already been destroyed.
        if (curLevelGuideTip)
        {
            DestroyObject(curLevelGuideTip);
            curLevelGuideTip = null;
        }
    }

    // Upgrading attribute
    private void EZLevelBtn()
    {
        // The guide closes only when the upgrade succeeds. Otherwise it stays up.
        if (init.UpdateAttribute(3))
        {
            stEvent.ac.GetSource("Eff1").PlayOneShot(init.audioClips[0]);
            DestroyLevelGuide();
        }
        
    }

    // Upgrading attribute2
    private void EZLevelBtn2(){
        // The result is not checked, so the guide moves on whether or not the upgrade happened.
        init.UpdateAttribute(1);
        StaticInfo.Profile.isGuideUpgrade = false;
        FileOperation.SaveProfile();
        updateBtn.transform.position = new Vector3(updateBtn.transform.position.x, updateBtn.transform.position.y, updateBtnZ);
        stEvent.ac.GetSource("Eff1").PlayOneShot(init.audioClips[0]);
        // Must run before CreateExitGuide. Both methods use curLevelGuideTip, so the reverse order
        // would destroy the new exit guide.
        DestroyLevelGuide();
        CreateExitGuide();
    }

    // Exit Level Guide
    private void EZLevelExit() {
        // Same screen swap as in StrengthenEvent: destroy, instantiate, rename, record, fix up. It
        // then removes the guide overlay.
        Destroy(lp.curPrefabs);

        GameObject smp = (GameObject)GameObject.Instantiate(lp.selectMapPrefabs);
        smp.name = "SelectMapPrefabs";
        lp.curPrefabs = smp;

        lp.UIFixer(smp);
        DestroyLevelGuide();
    }

    // Click level guide tip
    private void EZGuideTip() {
        CoverEvent.modelType = 4;
        SelectPlayerInit.curPlayerCar = 1;
        StaticInfo.SelectSC = "SC2";
        StaticInfo.SelectedLevelIndex = 98;
        // Destroys the persistent audio object before loading the Loading scene.
        Destroy(stEvent.acObj);
        Application.LoadLevel("Loading");
        stEvent.ac.GetSource("Eff1").PlayOneShot(stEvent.ac.clips[stEvent.ac.GetAudioClip("Eff1")]);
    }

}
