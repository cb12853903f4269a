// Stand-in for the Android billing middle layer (Java class UnityMiddle) that PurchaseAgent creates.
// Headless: nobody pays, so every purchase is answered "fail" through OnPurchaseResult, delivered to
// the callback object on a later frame. Only a test's own code may set NextAnswer.
using System.Collections.Generic;
using UnityEngine;

namespace Android.Billing
{
	public class UnityMiddle
	{
		/// <summary>
		/// The answer to the next purchase. It stays "fail"; only a test's own call may set it to
		/// "success" for a single purchase. It goes back to "fail" after each answer.
		/// </summary>
		public static string NextAnswer = "fail";

		/// <summary>
		/// Stand-in record of the lifecycle calls (onStart, onStop, onDestroy), oldest first.
		/// </summary>
		public static List<string> Calls = new List<string>();

		string callbackObjectName;

		public void DoInitApp( object activity, string publicKey, string callbackObjectName )
		{
			this.callbackObjectName = callbackObjectName;
		}

		/// <summary>
		/// Starts a purchase of index and returns true; the answer reaches the callback object's
		/// OnPurchaseResult on a later frame.
		/// </summary>
		public bool DoPurchase( string index )
		{
			string answer = NextAnswer;
			NextAnswer = "fail";
			Engine.UnitySendMessage( callbackObjectName, "OnPurchaseResult", answer );
			return true;
		}

		public void onStart()
		{
			Calls.Add( "onStart" );
		}

		public void onStop()
		{
			Calls.Add( "onStop" );
		}

		public void onDestroy()
		{
			Calls.Add( "onDestroy" );
		}
	}
}
