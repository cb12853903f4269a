/*
 * Keeps one screen prefab alive as curPrefabs. On Start it clones the prefab that matches
 * UISkip.curScene, names it and fits it to the display through the UIScreenFixer. Other scripts
 * change screens by destroying curPrefabs, cloning a replacement from these fields, storing it
 * back and calling UIFixer.
 */
using UnityEngine;

public class LeavePrefabs : MonoBehaviour
{
    public GameObject coverPrefabs;
    public GameObject carGaragePrefabs;
    public GameObject selectMapPrefabs;
    public GameObject selectLevelPrefabs;
    public GameObject selectPlayerPrefabs;
    public GameObject shopPrefabs;
    public GameObject strengthenPrefabs;
    public GameObject RMBPrefabs;
    public GameObject rankingPrefabs;
    public GameObject rewardPrefabs;

    public UIScreenFixer fixer;

    /// <summary>
    /// Hidden in the Inspector because it is set at run time, here and by other scripts'
    /// screen-swap code.
    /// </summary>
    [HideInInspector]
    public GameObject curPrefabs;

    void Start()
    {
        // Scene numbers map as follows: 0 map select, 1 level select, 2 shop, 3 recharge, 4 cover,
        // 5 strengthen, 6 garage, 7 reward, 8 ranking, 9 loading, 10 player select. The loading
        // screen is loaded from Resources rather than from a field.
        if (UISkip.curScene == 10)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(selectPlayerPrefabs);
            curPrefabs.name = "SelectPlayerPrefabs";
        }
        else if (UISkip.curScene == 9)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(Resources.Load("UI/Prefabs/LoadingPrefabs"));
            curPrefabs.name = "LoadingPrefabs";
        }
        else if (UISkip.curScene == 6)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(carGaragePrefabs);
            curPrefabs.name = "CarGaragePrefabs";
        }
        else if (UISkip.curScene == 4)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(coverPrefabs);
            curPrefabs.name = "CoverPrefabs";
        }
        else if (UISkip.curScene == 3)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(RMBPrefabs);
            curPrefabs.name = "RMBPrefabs";
        }
        else if (UISkip.curScene == 2)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(shopPrefabs);
            curPrefabs.name = "ShopPrefabs";
        }
        else if (UISkip.curScene == 1)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(selectLevelPrefabs);
            curPrefabs.name = "SelectLevelPrefabs";
        }
        else if (UISkip.curScene == 0)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(selectMapPrefabs);
            curPrefabs.name = "SelectMapPrefabs";
        }
        else if (UISkip.curScene == 5)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(strengthenPrefabs);
            curPrefabs.name = "StrengthenPrefabs";
        }
        else if (UISkip.curScene == 7)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(rewardPrefabs);
            curPrefabs.name = "RewardPrefabs";
        }
        else if (UISkip.curScene == 8)
        {
            curPrefabs = (GameObject)GameObject.Instantiate(rankingPrefabs);
            curPrefabs.name = "RankingPrefabs";
        }

        // For the loading screen only the Loading_Line child is fitted, not the whole prefab.
        if (UISkip.curScene == 9)
        {
            GameObject line = curPrefabs.transform.FindChild("Loading_Line").gameObject;
            if (line != null)
            {
                UIFixer(line);
            }
        }
        else
        {
            UIFixer(curPrefabs);
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Every screen passes through here, so how screens are fitted is defined in one place, the
    /// fixer's Fixer method.
    /// </summary>
    public void UIFixer(GameObject UIItem)
    {
        fixer.Fixer(UIItem);
    }
}
