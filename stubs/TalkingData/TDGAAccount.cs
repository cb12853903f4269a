// Stand-in for the TalkingData game analytics SDK's TDGAAccount: the player account. Headless: the
// call is recorded in TalkingDataGA.Events.
public class TDGAAccount
{
	public static TDGAAccount SetAccount( string accountId )
	{
		TalkingDataGA.Record( "TDGAAccount.SetAccount", accountId );
		return new TDGAAccount();
	}
}
