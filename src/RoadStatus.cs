/*
 * Holds the per-segment data that RoadBuilder reads: EndPos for chaining the next segment, item
 * points p1 to p8 under Points, and the trap trigger Distance. DestroyBuilding plays the segment's
 * animation, particles and sound, then sets IsDestroy so RoadBuilder fires it only once. Update
 * freezes the first animation state while a trap segment is paused.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoadStatus : MonoBehaviour {
	
	public GameObject EndPos;
	public bool HasTrap;
	public GameObject Points;
	public RoadType Type;
	public List<GameObject> pySystem;
	public bool IsDestroy;
	public GameObject AnimObj;
	private AnimationState Anim;
	public string MusicKey = string.Empty;
	public float Distance = 35;
	
	public enum RoadType{
	    Straight , //直
		Slope //坡
	}
	
	public void DestroyBuilding()
	{
		if(StaticInfo.IsGamePause)
		{
			return ;
		}
		if ( AnimObj != null )
        {
            AnimObj.animation.Play();
        }
        else if (animation != null)
        {
            animation.Play();
        }
		
		if(StaticInfo.Profile.isOpenEffect)
		{
			foreach(var obj in pySystem)
			{
				ParticleSystem ps = obj.GetComponent("ParticleSystem") as ParticleSystem;
				ps.Play(true);
			}
		}
		IsDestroy = true;
		if(StaticInfo.ScenesMusic != null)
		{
			StaticInfo.ScenesMusic.Play(MusicKey);
		}
	}
	void Start () 
    {
		if(AnimObj != null){
			foreach (AnimationState item in AnimObj.animation) {
				Anim = item;
				break;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only trap segments freeze while paused; any other animation state is set back to speed 1
		// every frame.
		if(StaticInfo.IsGamePause && HasTrap)
		{
			if(Anim != null)
			{
				Anim.speed = 0 ;
			}
		}else{
			if(Anim != null)
			{
				Anim.speed = 1 ;
			}
		}
	}
	public Vector3 GetPoint(int i)
	{
		Transform point = Points.transform.FindChild("p" + i) ;
		if(point != null)
		{
			return point.gameObject.transform.position ;
		}
		return Vector3.zero ;
	}
	
	/// <summary>
	/// 小型震动由新动画代替
	/// </summary>
	public void SmallShake(){
		// The shake is skipped while ACT_Camera_Move01 plays, so it never interrupts that move.
		if(!Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01")){
			Camera.mainCamera.animation.Play("Camera_ZhenDong_Xiao");
		}
	}
	
	/// <summary>
	/// 大型震动由新动画代替
	/// </summary>
	public void BigShake(){
		if(!Camera.mainCamera.animation.IsPlaying("ACT_Camera_Move01")){
			Camera.mainCamera.animation.Play("Camera_ZhenDong_Zhong");
		}
	}
}
