// Stand-ins for the leaderboard and sign-in service (AppAdvisory.social.LeaderboardManager) and
// the ad service (adsController). Neither service exists here: each says so and returns.
using UnityEngine;

namespace AppAdvisory.social
{
	public static class LeaderboardManager
	{
		public static void ShowLeaderboardUI()
		{
			Debug.Log("no leaderboard service here: the leaderboard is not shown");
		}
	}
}

public class adsController : MonoBehaviour
{
	public static adsController instance;

	void Awake()
	{
		instance = this;
	}

	public void StopBanner()
	{
		Debug.Log("no ad service here: the banner stops");
	}
}
