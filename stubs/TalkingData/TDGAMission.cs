// Stand-in for the TalkingData game analytics SDK's TDGAMission: mission (level, tutorial step)
// begin, completion and failure. Headless: each call is recorded in TalkingDataGA.Events.
public class TDGAMission
{
	public static void OnBegin( string missionId )
	{
		TalkingDataGA.Record( "TDGAMission.OnBegin", missionId );
	}

	public static void OnCompleted( string missionId )
	{
		TalkingDataGA.Record( "TDGAMission.OnCompleted", missionId );
	}

	public static void OnFailed( string missionId, string cause )
	{
		TalkingDataGA.Record( "TDGAMission.OnFailed", missionId, cause );
	}
}
