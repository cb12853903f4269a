/*
 * Blinks between two child finger sprites. Every maxTime seconds the visible one swaps, with its
 * material alpha set to 1 and the other's to 0.
 */
using UnityEngine;

/// <summary>
/// 用于制作手指出现消失的动画
/// </summary>
public class GuideFingerAni : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Needs at least two children; the first two by index are used as the fingers.
		finger1=this.transform.GetChild (0).gameObject;
		finger2=this.transform.GetChild (1).gameObject;
	}
	GameObject finger1,finger2;
	bool isChange=true;
	public float maxTime=0.7f;
	float changeTime;
	// Update is called once per frame
	void Update () {
		// Colors are rewritten every frame. With maxTime at 0.7, each finger shows for about 0.7
		// seconds before the swap.
		if(isChange == true)
		{
			finger1.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			finger2.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			
			changeTime += Time.deltaTime;
			if(changeTime >= maxTime)
			{
				changeTime = 0.0f;
				isChange = false;
			}
		}
		else
		{
			finger1.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
			finger2.renderer.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
			changeTime += Time.deltaTime;
			if(changeTime >= maxTime)
			{
				changeTime = 0.0f;
				isChange = true;
			}
		}
	}
}
