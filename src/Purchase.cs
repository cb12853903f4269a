/*
 * Starts PurchaseAgent and relays Unity lifecycle events and OnPurchaseResult messages to it.
 * Resuming the app calls OnStart and pausing calls OnStop.
 */
using UnityEngine;

public class Purchase : MonoBehaviour 
{


	
	// Use this for initialization
	void Start () 
	{
		PurchaseAgent.Initialize();

		// Kept across scene loads so the forwarding continues.
		DontDestroyOnLoad(transform.gameObject);
		
	
	}
	//----------------------------------------
	// Update is called once per frame
	void Update () 
	{

	}
	//----------------------------------------
	void OnPurchaseResult(string param)
	{
		PurchaseAgent.OnPurchaseResult(param);
	}
	//----------------------------------------
	void OnDestroy()
	{
		PurchaseAgent.OnDestroy();
	}
	//----------------------------------------
	void OnApplicationPause(bool pauseStatus)
	{
		if( pauseStatus == false ) PurchaseAgent.OnStart();
		else PurchaseAgent.OnStop();
	}

}
