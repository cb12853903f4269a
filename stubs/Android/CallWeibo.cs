// Stand-in for the Android Java class com.weibo.android.CallWeibo: the Weibo share of a screenshot.
// Headless: the path is recorded and nothing is shared, so no answer ever comes back.
using System.Collections.Generic;

namespace com.weibo.android
{
	public class CallWeibo
	{
		public static CallWeibo cwb = new CallWeibo();

		/// <summary>
		/// Stand-in record of the paths asked to be shared, oldest first.
		/// </summary>
		public static List<string> Paths = new List<string>();

		public void callWeiboing( string path )
		{
			Paths.Add( path );
		}
	}
}
