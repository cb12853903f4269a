/*
 * Controls the upgrade screen's navigation, sound and exit dialog. Start finds or creates one
 * AudioControlUI object that survives scene loads, and starts background track BMG2. The
 * navigation handlers all swap the single screen prefab held by the scene's LeavePrefabs object
 * and then play effect Eff1. The four upgrade handlers ask init to raise one attribute each, play
 * a success or failure clip, and on Android keep a per-attribute count in PlayerPrefs that they
 * also report as an event. The exit dialog's buttons call back into this component by method name.
 */
using UnityEngine;

public class StrengthenEvent : MonoBehaviour {
    public StrengthenInit init;

    // Create audio
    public GameObject acObj;
    public AudioControlUI ac;

    // Exit Game
    public GameObject exitGame;
    private GameObject curExitGame;

	void Start () {
        // Create audio
        acObj = GameObject.Find("AudioControlUI");
        if (acObj == null)
        {
            acObj = (GameObject)GameObject.Instantiate(Resources.Load("UI/AudioControlUI"));
            acObj.name = "AudioControlUI";
            acObj.transform.position = new Vector3(0, 0, -10);
            // Keeps the audio object alive across scene changes. EZExitYes destroys it explicitly.
            DontDestroyOnLoad(acObj);
        }
        ac = acObj.GetComponent<AudioControlUI>();
        ac.Init("BMG2");
        ac.Play("BMG2");
	}
	
	void Update () {
        // Using key esc
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android, Escape acts as the back button. It is ignored while no profile is loaded
            // or while isGudie2 is set.
            if (Input.GetKeyDown(KeyCode.Escape) && StaticInfo.Profile != null && !StaticInfo.Profile.isGudie2)
            {
                EZReturn();
            }
        }
	}

    private void EZReturn()
    {
        // Goes back to the car garage only if that was the last scene. Every other origin returns
        // to map selection.
        if (UISkip.lastScene == "CarGarage")
        {
            LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
            // Each swap follows the same order: destroy the current screen, instantiate the new
            // prefab, rename it, record it as curPrefabs, then run UIFixer on it. Skipping the
            // record step would leave the next swap destroying the wrong object.
            Destroy(leavePrefabs.curPrefabs);

            GameObject cgp = (GameObject)GameObject.Instantiate(leavePrefabs.carGaragePrefabs);
            cgp.name = "CarGaragePrefabs";
            leavePrefabs.curPrefabs = cgp;

            leavePrefabs.UIFixer(cgp);
        }
        else {
            LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
            Destroy(leavePrefabs.curPrefabs);

            GameObject smp = (GameObject)GameObject.Instantiate(leavePrefabs.selectMapPrefabs);
            smp.name = "SelectMapPrefabs";
            leavePrefabs.curPrefabs = smp;

            leavePrefabs.UIFixer(smp);
        }
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    // Switch between default window 
    private void EZSkipSelectPlayer()
    {
        LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(leavePrefabs.curPrefabs);
        GameObject spp = (GameObject)GameObject.Instantiate(leavePrefabs.selectPlayerPrefabs);
        spp.name = "SelectPlayerPrefabs";
        leavePrefabs.curPrefabs = spp;
        leavePrefabs.UIFixer(spp);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    private void EZSkipShop()
    {
        LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(leavePrefabs.curPrefabs);

        GameObject shp = (GameObject)GameObject.Instantiate(leavePrefabs.shopPrefabs);
        shp.name = "ShopPrefabs";
        leavePrefabs.curPrefabs = shp;

        leavePrefabs.UIFixer(shp);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    private void EZJFDMoney()
    {
        LeavePrefabs leavePrefabs = GameObject.Find("LeavePrefabs").GetComponent<LeavePrefabs>();
        Destroy(leavePrefabs.curPrefabs);

        GameObject rmbp = (GameObject)GameObject.Instantiate(leavePrefabs.RMBPrefabs);
        rmbp.name = "RMBPrefabs";
        leavePrefabs.curPrefabs = rmbp;

        leavePrefabs.UIFixer(rmbp);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    // Upgrading attribute
    private void EZBtn1()
    {
        // EZBtn1 to EZBtn4 upgrade attributes 0 to 3. audioClips[0] is the success sound and
        // audioClips[1] is the failure sound.
        if (init.UpdateAttribute(0))
        {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[0]);
            if (Application.platform == RuntimePlatform.Android)
            {
                // The count is reread from PlayerPrefs each time, which returns 0 for a missing
                // key. A stored 2 becomes 3, is reported as 3 and saved as 3, so the total
                // persists across sessions.
                StaticTalkingData.Strengthen1Count = PlayerPrefs.GetInt("Strengthen1Count");
                StaticTalkingData.Strengthen1Count++;
                TestTalkingData.OnEvent("count", StaticTalkingData.Strengthen1Count,"喷射装置升级次数");
                PlayerPrefs.SetInt("Strengthen1Count", StaticTalkingData.Strengthen1Count);
            }
        }
        else {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[1]);
        }
    }

    private void EZBtn2()
    {
        if (init.UpdateAttribute(1))
        {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[0]);
            if (Application.platform == RuntimePlatform.Android)
            {
                StaticTalkingData.Strengthen2Count = PlayerPrefs.GetInt("Strengthen2Count");
                StaticTalkingData.Strengthen2Count++;
                TestTalkingData.OnEvent("count", StaticTalkingData.Strengthen2Count, "氮气恢复升级次数");
                PlayerPrefs.SetInt("Strengthen2Count", StaticTalkingData.Strengthen2Count);
            }
        }
        else {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[1]);
        }
    }

    private void EZBtn3()
    {
        if (init.UpdateAttribute(2))
        {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[0]);
            if (Application.platform == RuntimePlatform.Android)
            {
                StaticTalkingData.Strengthen3Count = PlayerPrefs.GetInt("Strengthen3Count");
                StaticTalkingData.Strengthen3Count++;
                TestTalkingData.OnEvent("count", StaticTalkingData.Strengthen3Count, "引擎升级次数");
                PlayerPrefs.SetInt("Strengthen3Count", StaticTalkingData.Strengthen3Count);
            }
        }
        else {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[1]);
        }
    }

    private void EZBtn4()
    {
        if (init.UpdateAttribute(3))
        {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[0]);
            if (Application.platform == RuntimePlatform.Android)
            {
                StaticTalkingData.Strengthen4Count = PlayerPrefs.GetInt("Strengthen4Count");
                StaticTalkingData.Strengthen4Count++;
                TestTalkingData.OnEvent("count", StaticTalkingData.Strengthen4Count, "生命升级次数");
                PlayerPrefs.SetInt("Strengthen4Count", StaticTalkingData.Strengthen4Count);
            }
        }
        else {
            ac.GetSource("Eff1").PlayOneShot(init.audioClips[1]);
        }
    }


    // Exit Game

    public void CreateExitGame()
    {
        // Only one exit dialog exists at a time. A second call keeps the open one.
        if (curExitGame == null)
        {
            curExitGame = (GameObject)GameObject.Instantiate(exitGame);

            UIButton yes = curExitGame.transform.FindChild("ExitYes").GetComponent<UIButton>();
            yes.scriptWithMethodToInvoke = this;
            yes.methodToInvoke = "EZExitYes";

            UIButton no = curExitGame.transform.FindChild("ExitNo").GetComponent<UIButton>();
            no.scriptWithMethodToInvoke = this;
            no.methodToInvoke = "EZExitNo";
        }
    }

    public void DestroyExitGame()
    {
        if (curExitGame != null)
        {
            DestroyObject(curExitGame);
            curExitGame = null;
        }
    }

    public void EZExitYes()
    {
        Application.LoadLevel("Cover");
        // Removes the persistent audio object, which would otherwise survive the scene change
        // because of DontDestroyOnLoad.
        Destroy(acObj);
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

    public void EZExitNo()
    {
        DestroyExitGame();
        ac.GetSource("Eff1").PlayOneShot(ac.clips[ac.GetAudioClip("Eff1")]);
    }

}
