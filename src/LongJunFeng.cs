using UnityEngine;

/// <summary>
/// The chaser behind the car (the tornado, or the shark tagged DaBaiSha). It moves right at up to
/// maxSpeed and never lags more than offset behind the player, so a car slower than maxSpeed is
/// caught up with. When it reaches the car, the car is hurt and the chaser falls back to offset
/// behind.
/// </summary>
public class LongJunFeng : MonoBehaviour {
	
	public GameObject player;
	public float maxSpeed;
	public float offset;
	
	void Update ()
	{
		if(StaticInfo.IsGamePause)
		{
			return ;
		}
		Vector3 pos = transform.position;
		pos.x += maxSpeed * Time.deltaTime;
		if(pos.x < player.transform.position.x - offset)
		{
			pos.x = player.transform.position.x - offset;
		}
		if(pos.x >= player.transform.position.x)
		{
			player.GetComponent<CarControl>().HurtCar();
			pos.x = player.transform.position.x - offset;
		}
		transform.position = pos;
	}
}
