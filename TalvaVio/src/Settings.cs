/*
 * Holds fixed configuration and a settable API base URL. The token URL and the v1 API URL are
 * derived from it each time they are read.
 */
namespace TalvaVio
{
	public static class Settings
	{
		internal const string DefaultApiBaseUrl = "https://api.example";

		public const string CallbackUrlScheme = "callback";
		public const string CallbackUrlHost   = "com.talvavio";

		public const string AppCenterSecret = "ios=<APPCENTER_IOS_SECRET>;"
		                                      + "android=<APPCENTER_ANDROID_SECRET>;";

		public static string ApiOAuthUrl => ApiBaseUrl + "/token";

		public static string ApiUrl => ApiBaseUrl + "/v1";

		/// <summary>
		/// A change here affects later reads of ApiUrl and ApiOAuthUrl, but Services copies both in
		/// its constructor.
		/// </summary>
		public static string ApiBaseUrl { get; set; } = DefaultApiBaseUrl;
	}
}
