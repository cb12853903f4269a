/*
 * Static front for an Android billing layer, holding one lazily created instance whose state is
 * IDLE or PROCESSING. Purchase hands a product index to the Java object and, if it is accepted,
 * waits. OnPurchaseResult maps the reply string to a PurchaseResult, calls the stored callback
 * with the index, then returns to IDLE. Initialize must run before ClearPurchase, OnDestroy,
 * OnStart or OnStop, because they use the instance without a null check.
 */
using UnityEngine;


public class PurchaseAgent
{
	/// <summary>
	/// Receives the result and the index of the product being bought.
	/// </summary>
	public delegate void BuyCompleted(PurchaseResult pr, string key);
	public static BuyCompleted BuyCompleteHandler;
	//-------------------------------------------------------------------------------------
	public enum PurchaseResult
	{
		_INVALID = -1,
		NORESULT = 0,
		SUCCESS,
		FAIL,
		CANCEL,
		_MAX
	};
	private enum PurchaseState
	{
		_INVALID = -1,
		IDLE = 0,
		PROCESSING,
		_MAX,
	}
	//-------------------------------------------------------------------------------------
	private static PurchaseAgent instance = null;
	private AndroidJavaObject middleLayer;
	private PurchaseState state = PurchaseState._INVALID;
	private PurchaseResult result = PurchaseResult._INVALID;
	private string purchaseIndex = "none";
	//-------------------------------------------------------------------------------------
	static string setting_PublicKey = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
	/// <summary>
	/// Passed to the Java layer at startup as the target for result callbacks.
	/// </summary>
	static string callbackGameObjectName = "GooglePlayBilling";
	public static void Initialize()
	{
		// Repeated calls keep the first instance.
		if( instance != null )
			return;

		instance = new PurchaseAgent();
		
		AndroidJavaClass player = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		AndroidJavaObject activity = player.GetStatic<AndroidJavaObject>("currentActivity");
		
		instance.middleLayer = new AndroidJavaObject("ms.gz.neetforspeed.gp.UnityMiddle");
		Debug.Log("Purchase Initialize.");
		
		instance.middleLayer.Call("DoInitApp", new object[]{activity, setting_PublicKey, callbackGameObjectName});
		
		instance.state = PurchaseState.IDLE;
	}
	public static bool CanPurchase()
	{
		if( instance == null ) return false;
		if( instance.state != PurchaseState.IDLE ) return false;
		
		return true;
	}
	//-------------------------------------------------------------------------------------
	public static void ClearPurchase()
	{
		instance.purchaseIndex = "none";
		instance.state = PurchaseState.IDLE;
		instance.result = PurchaseResult.NORESULT;
	}
	public static void Purchase( string index , BuyCompleted bc)
	{
		// Refused while uninitialized or while a purchase is processing.
		if (!CanPurchase())
			return;

		// Stored before the Java call, so it replaces the previous callback even when DoPurchase
		// returns false.
		BuyCompleteHandler = bc;
		bool ret = instance.middleLayer.Call<bool>("DoPurchase", new object[]{index});
		// On false the state stays IDLE and purchaseIndex keeps its old value.
		if( ret )
		{
			// success
			instance.state = PurchaseState.PROCESSING;
			instance.result = PurchaseResult.NORESULT;
			instance.purchaseIndex = index;
		}
		Debug.Log("Purchase do " + index);
	}
	//-------------------------------------------------------------------------------------
	public static PurchaseResult CheckPurchase( string index )
	{
		if( instance == null ) return PurchaseResult._INVALID;
		// A different index or an unfinished purchase gives NORESULT; otherwise the last stored
		// result, for example SUCCESS after a "success" reply for that index.
		if( index != instance.purchaseIndex || instance.state == PurchaseState.PROCESSING ) return PurchaseResult.NORESULT;
		return instance.result;
	}
	//-------------------------------------------------------------------------------------
	public static void OnDestroy()
	{
		instance.middleLayer.Call("onDestroy");
	}
	public static void OnStart()
	{
		Debug.Log("Purchase on start.");
		instance.middleLayer.Call("onStart");
	}
	public static void OnStop()
	{
		Debug.Log("Purchase on stop.");
		instance.middleLayer.Call("onStop");
	}
	//-------------------------------------------------------------------------------------
	public static void OnPurchaseResult( string param )
	{
		if( instance == null )
			return;
		if( param == "success" )
		{
			instance.result = PurchaseResult.SUCCESS;
		}
		else if (param == "fail" )
		{
			instance.result = PurchaseResult.FAIL;
		}
		else if (param == "cancel" )
		{
			instance.result = PurchaseResult.CANCEL;
		}
		else
		{
			// Any unrecognized reply string is reported as NORESULT.
			instance.result = PurchaseResult.NORESULT;
		}
		BuyCompleteHandler(instance.result, instance.purchaseIndex);
		// Reset only after the callback, so CanPurchase still returns false inside the handler.
		instance.state = PurchaseState.IDLE;
	}

}
