// Stands in for the Unity engine's ad service and scene manager. No ad is fetched or shown: Show
// records that one was asked for, so that a host or a test can tell.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		/// <summary>Ads asked for, until the host clears it.</summary>
		public static int shown;

		public static void Show() { shown++; }
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Named by a using line of the scripts; none of its members is called.</summary>
	public static class SceneManager
	{
	}
}
