using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One level file: the roads in order (or the pool a random level draws from), the chaser, the
/// random traps, and the limits and difficulty steps of a random (endless) level.
/// </summary>
public class LevelModel
{
	public List<RoadModel> Roads = new List<RoadModel>();
	
	//新手关卡 地块不回收
	public bool IsBird;
	
	//龙卷风追赶
	public bool LongJuanFeng;
	public float FengMax;
	public float FengOffset;
	
	//随机陷阱 概率为百分比
	public bool RandomTrap;
	public List<string> RandomTrapFile = new List<string>();
	public int RandomTrapProbability;
	public float RandomTrapDistance;
	
	//随机地形（无尽模式）
	public bool IsRandom;
	//危险地形起始概率（百分比）及每级增加值
	public int DanStart;
	public float DanUp;
	//每级随机陷阱概率增加值
	public float TrapUp;
	//每多少块地形升一级
	public int LevelLength;
	//每多少块地形出现一段金币路 及金币路长度
	public int GoldRoad;
	public int GoldLength;
	//连续直路 起始等级与概率
	public int LXDStartLevel;
	public int LXDStart;
	//直路与坡路最大连续数
	public int MaxStraight;
	public int MaxSlope;
}
