using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The player's car. It sets StaticInfo.Player and drives itself to the right along the roads that
/// RoadBuilder lays: the car moves its own transform (there is no physics solver), keeps to the
/// road height between a road's origin and its EndPos, and falls where no road holds it.
/// A trap road starts to collapse (RoadStatus.IsDestroy) when the car comes near; CollapseTime
/// seconds of play later its middle gives way. A car fast enough with nitro is past it by then,
/// and a jump or a fly crosses the gap; a car that drops into it loses HP and is set back on the
/// next road that holds.
/// HP is StaticInfo.HP; the fly and rocket items are counted in the profile. The upgrade levels
/// (profile StrengthenLevels[car, attribute]: 0 jet device, 1 nitro recovery, 2 engine, 3 HP) give
/// the fly time, the engine speed and the damage a hit costs; UIBar reads level 1 itself.
/// </summary>
public class CarControl : MonoBehaviour {
	
	public enum Player_Car {
		Walk ,	//行驶
		Speed ,	//氮气加速
		Fly ,	//飞行或火箭
		Slow ,	//被闪电击中减速
		Hurt ,	//受伤
		Death	//死亡
	}
	
	public delegate void CarHurtEventHandler();
	/// <summary>
	/// Raised each time the car loses HP (RoadBuilder cancels a pending rating on it).
	/// </summary>
	public event CarHurtEventHandler CarHurt;
	
	public Player_Car CarState = Player_Car.Walk;
	/// <summary>
	/// The forward impulse GuideGame gives the rigidbody when a guide frame closes; it becomes speed
	/// that fades back to the state's speed.
	/// </summary>
	public float Force_X = 5f;
	/// <summary>
	/// True while the fly button cools down after a fly.
	/// </summary>
	public bool FlyBtnCD;
	
	//铺路器,车在它的路上行驶
	public RoadBuilder roadBuilder;
	//氮气条
	public UIBar bar;
	
	private const float WalkSpeed = 12f;		//基础速度
	private const float EngineSpeed = 1.5f;		//每级引擎增加的速度
	private const float NitroSpeed = 10f;		//氮气加速增加的速度
	private const float NitroTime = 1.5f;
	private const float FlySpeed = 4f;			//飞行增加的速度
	private const float FlyHeight = 6f;			//飞行离路面的高度
	private const float FlyTime = 3f;
	private const float JetFlyTime = 0.6f;		//每级喷射装置增加的飞行时间
	private const float RocketSpeed = 20f;		//火箭增加的速度
	private const float RocketTime = 3f;
	private const float FlyCD = 15f;			//飞行冷却,购买后减半
	private const float SlowSpeed = 3f;
	private const float HurtTime = 1f;
	private const float Accel = 20f;			//速度变化,每秒
	private const float JumpSpeed = 11f;
	private const float Gravity = 30f;
	private const float RiseSpeed = 8f;			//飞行时升高的速度
	private const float RideHeight = 1f;		//车离路面的高度,与RoadBuilder放车时一致
	private const float FallDepth = 8f;			//落下路面这么深就算掉落
	private const float SnapDepth = 0.5f;		//低于路面不超过这么多时回到路面
	private const float CollapseTime = 2.5f;	//陷阱地块开始塌陷后多久塌开
	private const float GapStart = 0.35f;		//塌开的部分,按地块长度
	private const float GapEnd = 0.65f;
	private const float Damage = 25f;			//一次伤害
	private const float HPDamageDown = 3f;		//每级生命减少的伤害
	
	private float curSpeed;
	private float vy;
	private bool isGround;
	private int jumpCount;
	private float lastGroundY;
	private float speedTime;
	private float flyTime;
	private bool isRocket;
	private float hurtTime;
	private float cdTime;
	//比赛进行的时间与每个陷阱地块开始塌陷的时间
	private float runTime;
	private Dictionary<RoadStatus,float> collapseList = new Dictionary<RoadStatus,float>();
	
	void Awake ()
	{
		StaticInfo.Player = gameObject;
	}
	
	void Start ()
	{
		StaticInfo.HP = StaticInfo.MaxHP;
	}
	
	void FixedUpdate ()
	{
		// Any velocity the rigidbody was given is taken into the car's own speed, so the engine's
		// integration never moves the car by itself.
		curSpeed += rigidbody.velocity.x;
		rigidbody.velocity = Vector3.zero;
		
		if(StaticInfo.IsGamePause || CarState == Player_Car.Death || roadBuilder.RoadList.Count == 0)
		{
			return ;
		}
		float dt = Time.deltaTime;
		runTime += dt;
		foreach (var r in roadBuilder.RoadList) {
			if(r == null)
			{
				continue ;
			}
			RoadStatus rs = r.GetComponentInChildren<RoadStatus>();
			if(rs.HasTrap && rs.IsDestroy && !collapseList.ContainsKey(rs))
			{
				collapseList.Add(rs , runTime);
			}
		}
		
		if(CarState == Player_Car.Speed)
		{
			speedTime -= dt;
			if(speedTime <= 0)
			{
				CarState = Player_Car.Walk;
			}
		}
		if(CarState == Player_Car.Fly)
		{
			flyTime -= dt;
			if(flyTime <= 0)
			{
				CarState = Player_Car.Walk;
				isRocket = false;
				vy = 0;
			}
		}
		if(CarState == Player_Car.Hurt)
		{
			hurtTime -= dt;
			if(hurtTime <= 0)
			{
				CarState = Player_Car.Walk;
			}
		}
		if(FlyBtnCD)
		{
			cdTime -= dt;
			if(cdTime <= 0)
			{
				FlyBtnCD = false;
			}
		}
		// The nitro cells refill whenever no boost is running.
		if(CarState != Player_Car.Speed)
		{
			bar.N2oAdd = true;
		}
		
		float target = StateSpeed();
		if(curSpeed < target)
		{
			curSpeed = Mathf.Min(curSpeed + Accel * dt , target);
		}
		else
		{
			curSpeed = Mathf.Max(curSpeed - Accel * dt , target);
		}
		
		Vector3 pos = transform.position;
		pos.x += curSpeed * dt;
		float groundY;
		bool hasGround = GroundAt(pos.x , out groundY);
		if(CarState == Player_Car.Fly)
		{
			float flyY = lastGroundY + RideHeight + FlyHeight;
			if(pos.y < flyY)
			{
				pos.y = Mathf.Min(pos.y + RiseSpeed * dt , flyY);
			}
			else
			{
				pos.y = Mathf.Max(pos.y - RiseSpeed * dt , flyY);
			}
			vy = 0;
			isGround = false;
		}
		else
		{
			vy -= Gravity * dt;
			pos.y += vy * dt;
			isGround = false;
			if(hasGround && pos.y <= groundY + RideHeight && pos.y >= groundY + RideHeight - SnapDepth)
			{
				// On the road: the car keeps to its height, and the road's slope becomes vertical
				// speed, so the car leaves the top of a ramp upwards.
				float aheadY;
				if(!GroundAt(pos.x + 0.1f , out aheadY))
				{
					aheadY = groundY;
				}
				pos.y = groundY + RideHeight;
				vy = (aheadY - groundY) / 0.1f * curSpeed;
				isGround = true;
				jumpCount = 0;
			}
		}
		if(hasGround)
		{
			lastGroundY = groundY;
		}
		transform.position = pos;
		
		// Fell through a collapsed road or off the road's end.
		if(pos.y < lastGroundY + RideHeight - FallDepth)
		{
			LoseHP();
			if(CarState != Player_Car.Death)
			{
				PutOnRoad();
				CarState = Player_Car.Hurt;
				hurtTime = HurtTime;
			}
		}
	}
	
	/// <summary>
	/// Jumps from the road; in the air a second jump is made only when the profile has double jump.
	/// Refused while flying.
	/// </summary>
	public void btn_Jump()
	{
		if(CarState == Player_Car.Fly || CarState == Player_Car.Death)
		{
			return ;
		}
		if(isGround)
		{
			vy = JumpSpeed;
			isGround = false;
			jumpCount = 1;
		}
		else if(jumpCount < 2 && StaticInfo.Profile.isOpenDoubleJump)
		{
			vy = JumpSpeed;
			jumpCount = 2;
		}
	}
	
	/// <summary>
	/// Nitro: spends one cell of the bar and boosts the car; swiping again during a boost starts it
	/// over. The caller checks that a full cell is there.
	/// </summary>
	public void speedUP()
	{
		bar.UseN2o();
		CarState = Player_Car.Speed;
		speedTime = NitroTime;
	}
	
	/// <summary>
	/// Flies over the road for a while, spending one fly item, and starts the fly button's
	/// cool-down (halved when the shop's fly cool-down is bought).
	/// </summary>
	public void Btn_Fly()
	{
		if(FlyBtnCD || CarState == Player_Car.Fly || CarState == Player_Car.Death || StaticInfo.Profile.FlyEjectorCount <= 0)
		{
			return ;
		}
		StaticInfo.Profile.FlyEjectorCount-- ;
		CarState = Player_Car.Fly;
		isRocket = false;
		flyTime = FlyTime + UpgradeLevel(0) * JetFlyTime;
		FlyBtnCD = true;
		cdTime = StaticInfo.Profile.isFlyTimeSubCD ? FlyCD / 2 : FlyCD;
	}
	
	/// <summary>
	/// Makes the fly button usable at once.
	/// </summary>
	public void flyCDReset()
	{
		FlyBtnCD = false;
		cdTime = 0;
	}
	
	/// <summary>
	/// The rocket: spends one rocket and carries the car fast above the road, out of any trouble.
	/// </summary>
	public void Rocket_Car()
	{
		if(CarState == Player_Car.Death || StaticInfo.Profile.RocketEjectorCount <= 0)
		{
			return ;
		}
		StaticInfo.Profile.RocketEjectorCount-- ;
		CarState = Player_Car.Fly;
		isRocket = true;
		flyTime = RocketTime;
	}
	
	/// <summary>
	/// Lightning hits the car: it loses HP and is slowed until five taps free it (CarVReturn).
	/// </summary>
	public IEnumerator thunderHitCar()
	{
		LoseHP();
		if(CarState != Player_Car.Death)
		{
			CarState = Player_Car.Slow;
		}
		yield return 0;
	}
	
	/// <summary>
	/// Gives a slowed car its speed back; the caller sets the state to Walk.
	/// </summary>
	public void CarVReturn()
	{
		curSpeed = StateSpeed(Player_Car.Walk);
	}
	
	/// <summary>
	/// A hit from outside (the chaser, a UFO strike): the car loses HP and is hurt for a moment. A
	/// flying, hurt or dead car is not hit.
	/// </summary>
	public void HurtCar()
	{
		if(CarState == Player_Car.Fly || CarState == Player_Car.Hurt || CarState == Player_Car.Death)
		{
			return ;
		}
		LoseHP();
		if(CarState != Player_Car.Death)
		{
			CarState = Player_Car.Hurt;
			hurtTime = HurtTime;
		}
	}
	
	/// <summary>
	/// True while the car runs on the road (not in the air, not flying).
	/// </summary>
	public bool IsOnGround
	{
		get { return isGround; }
	}
	
	/// <summary>
	/// A revive bought after HP ran out: full HP, driving again, back on the road if it fell.
	/// </summary>
	public void Revive()
	{
		StaticInfo.HP = StaticInfo.MaxHP;
		CarState = Player_Car.Walk;
		isRocket = false;
		vy = 0;
		if(!isGround)
		{
			PutOnRoad();
		}
	}
	
	void LoseHP()
	{
		StaticInfo.HP -= Damage - UpgradeLevel(3) * HPDamageDown;
		if(StaticInfo.HP <= 0)
		{
			StaticInfo.HP = 0;
			CarState = Player_Car.Death;
			curSpeed = 0;
		}
		if(CarHurt != null)
		{
			CarHurt();
		}
	}
	
	float StateSpeed()
	{
		return StateSpeed(CarState);
	}
	
	float StateSpeed(Player_Car state)
	{
		float speed = WalkSpeed + UpgradeLevel(2) * EngineSpeed;
		switch (state) {
			case Player_Car.Speed:
				return speed + NitroSpeed;
			case Player_Car.Fly:
				return speed + (isRocket ? RocketSpeed : FlySpeed);
			case Player_Car.Slow:
				return SlowSpeed;
			case Player_Car.Hurt:
				return speed / 2;
			case Player_Car.Death:
				return 0;
			default:
				return speed;
		}
	}
	
	int UpgradeLevel(int attribute)
	{
		return StaticInfo.Profile.StrengthenLevels[SelectPlayerInit.curPlayerCar , attribute];
	}
	
	/// <summary>
	/// Height of the road that holds the car at x: the laid road whose origin and EndPos enclose x,
	/// between their heights. False where there is no road, or in the gap of a trap road that has
	/// given way.
	/// </summary>
	bool GroundAt(float x , out float y)
	{
		y = 0;
		foreach (var r in roadBuilder.RoadList) {
			if(r == null)
			{
				continue ;
			}
			RoadStatus rs = r.GetComponentInChildren<RoadStatus>();
			Vector3 start = r.transform.position;
			Vector3 end = rs.EndPos.transform.position;
			if(x >= start.x && x < end.x)
			{
				float part = (x - start.x) / (end.x - start.x);
				if(IsGivenWay(rs) && part >= GapStart && part < GapEnd)
				{
					return false;
				}
				y = start.y + (end.y - start.y) * (x - start.x) / (end.x - start.x);
				return true;
			}
		}
		return false;
	}
	
	bool IsGivenWay(RoadStatus rs)
	{
		return collapseList.ContainsKey(rs) && runTime - collapseList[rs] >= CollapseTime;
	}
	
	/// <summary>
	/// Sets the car on the origin of the first road ahead of it that has not given way.
	/// </summary>
	void PutOnRoad()
	{
		foreach (var r in roadBuilder.RoadList) {
			if(r == null)
			{
				continue ;
			}
			RoadStatus rs = r.GetComponentInChildren<RoadStatus>();
			if(r.transform.position.x >= transform.position.x && !IsGivenWay(rs))
			{
				transform.position = r.transform.position + new Vector3(0 , RideHeight , 0);
				lastGroundY = r.transform.position.y;
				vy = 0;
				isGround = true;
				return ;
			}
		}
	}
}
