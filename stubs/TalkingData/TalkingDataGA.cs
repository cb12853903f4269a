// Stand-in for the TalkingData game analytics SDK's TalkingDataGA: the session and custom events.
// Headless: every call is recorded in Events and logged; nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class TalkingDataGA
{
	/// <summary>
	/// Stand-in record: one line per SDK call, "Class.Method: values", oldest first.
	/// </summary>
	public static List<string> Events = new List<string>();

	public static void OnStart( string appId, string channelId )
	{
		Record( "TalkingDataGA.OnStart", appId, channelId );
	}

	public static void OnEnd()
	{
		Record( "TalkingDataGA.OnEnd" );
	}

	public static void OnEvent( string actionId, Dictionary<string, object> parameters )
	{
		List<string> values = new List<string>();
		values.Add( actionId );
		if( parameters != null )
		{
			foreach( KeyValuePair<string, object> kv in parameters )
				values.Add( kv.Key + "=" + kv.Value );
		}
		Record( "TalkingDataGA.OnEvent", values.ToArray() );
	}

	internal static void Record( string call, params object[] values )
	{
		string line = call + ":";
		foreach( object v in values )
			line += " " + v;
		Events.Add( line );
		Debug.Log( "TalkingData " + line );
	}
}
