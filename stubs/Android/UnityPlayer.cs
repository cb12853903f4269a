// Stand-in for the Android Java class com.unity3d.player.UnityPlayer: only its currentActivity,
// here a plain object.
namespace com.unity3d.player
{
	public class UnityPlayer
	{
		public static object currentActivity = new object();
	}
}
