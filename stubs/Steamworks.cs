// Stand-in for the Steamworks API the game class calls (SteamAPI, SteamUtils, AppId_t): no Steam
// client or Steamworks package exists here, so these members only let the game's own code run.
namespace Steamworks
{
	public struct AppId_t
	{
		public uint m_AppId;
	}

	public static class SteamAPI
	{
		public static bool Init() { return false; }
		public static void RunCallbacks() { }
		public static void Shutdown() { }
	}

	public static class SteamUtils
	{
		public static AppId_t GetAppID() { return new AppId_t(); }
	}
}
