using UnityEngine;

/// <summary>
/// One road segment of a level file, as RoadBuilder lays it: the road prefab, its item prefabs on
/// points p1 to p8 with their height offsets, and the markers and events that start on it.
/// </summary>
public class RoadModel
{
	//地块预设的资源路径
	public string FileName;
	//0 直路 1 坡路
	public int RoadType;
	//危险地形会弹出危险提示
	public bool IsSafe = true;
	//塌陷地块的触发距离
	public float RTrapDistance = 35;
	
	//道具预设的资源路径与高度偏移
	public string P1;
	public string P2;
	public string P3;
	public string P4;
	public string P5;
	public string P6;
	public string P7;
	public string P8;
	public float Offset1;
	public float Offset2;
	public float Offset3;
	public float Offset4;
	public float Offset5;
	public float Offset6;
	public float Offset7;
	public float Offset8;
	
	//评价 大于0时在地块起点创建评价
	public int Evaluate;
	//飞行按钮提示
	public bool Fly;
	//UFO攻击
	public bool UFO;
	public float UFODistance;
	
	//新手引导事件
	public string BirdEvent;
	public bool BirdSlow;
	public bool NoText;
	public float BirdYard;
	
	//起点与终点
	public bool IsStartPos;
	public bool IsEndPos;
	
	//陷阱事件预设的资源路径与距离
	public string EventName;
	public float TrapDistance;
}
