/*
 * Blinks the first child by switching its material alpha between opaque and transparent, with each
 * state lasting changeTime. That is one second normally and 0.1 seconds while the RewardEvent
 * found by name in Start reports isGemMove.
 */
using UnityEngine;

public class RewardLight : MonoBehaviour
{
    //闪烁时间间隔
    private float changeTime = 1f;
    //是否发亮
    public bool isLight = false;
    //时间计数器
    private float timeCount = 0;
    private RewardEvent rewardEvent;
    void Start()
    {
        rewardEvent = GameObject.Find("RewardEvent").GetComponent<RewardEvent>();
    }
    // Update is called once per frame
    void Update()
    {
        if (rewardEvent.isGemMove)
        {
            changeTime = 0.1f;
        }
        else
        {
            changeTime = 1f;
        }
        timeCount += Time.deltaTime;
        if (isLight)
        {
            transform.GetChild(0).renderer.material.color = new Color(1f, 1f, 1f, 1f);
            if (timeCount >= changeTime)
            {
                isLight = false;
                // Resetting to zero drops any overshoot, so each phase lasts at least changeTime.
                timeCount = 0;
            }
        }
        else
        {
            transform.GetChild(0).renderer.material.color = new Color(1f, 1f, 1f, 0f);
            if (timeCount >= changeTime)
            {
                isLight = true;
                timeCount = 0;
            }
        }
    }
}
