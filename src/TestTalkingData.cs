using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The game's calls into the TalkingData analytics SDK, each forwarded to one SDK call.
/// </summary>
public class TestTalkingData
{
	// The scripts carry no app key or channel; the SDK is started without them.
	private const string appId = "";
	private const string channelId = "";
	private const string currencyType = "CNY";
	private const string paymentType = "";
	
	//开始统计
	public static void OnResume(){
		TalkingDataGA.OnStart(appId, channelId);
	}
	
	//结束统计
	public static void OnPause(){
		TalkingDataGA.OnEnd();
	}
	
	//自定义事件 key为参数名 value为数值
	public static void OnEvent(string key, int value, string eventName){
		Dictionary<string, object> dic = new Dictionary<string, object>();
		dic.Add(key, value);
		TalkingDataGA.OnEvent(eventName, dic);
	}
	
	//关卡或引导步骤
	public static void MissionBegin(string missionId){
		TDGAMission.OnBegin(missionId);
	}
	
	public static void MissionCompleted(string missionId){
		TDGAMission.OnCompleted(missionId);
	}
	
	public static void MissionFailed(string missionId, string cause){
		TDGAMission.OnFailed(missionId, cause);
	}
	
	//充值请求与成功
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, double virtualCurrencyAmount){
		TDGAVirtualCurrency.OnChargeRequest(orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType);
	}
	
	public static void OnChargeSuccess(string orderId){
		TDGAVirtualCurrency.OnChargeSuccess(orderId);
	}
}
