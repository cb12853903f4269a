// Stand-in for the TalkingData game analytics SDK's TDGAAccount: the player account. Only the type:
// LogoInit keeps a field of it and nothing calls the SDK's account methods.
public class TDGAAccount
{
}
