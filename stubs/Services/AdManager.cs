// Stand-in for the ad, sign-in (achievements, leaderboards) and billing services, which these
// machines lack; not the services themselves. They answer unpaid: no video is watched and no
// purchase completes, unless a test's own call sets the next answer.
using System;
using UnityEngine;

// The ads plug-in's namespace, which some scripts import and use nothing of.
namespace UnityEngine.Advertisements { }

public class AdManager : MonoBehaviour
{
	public static AdManager instance;
	public enum PageType { Menu, LvlSelection, InGame, LC, LF, PreLF }
	public enum RewardType { Coins, DoubleCoins, Resume, WatchVideoAgain }
	public enum RewardDescType { WatchVideo, DailyReward, Purchase }

	public RewardType VideoRewardType = RewardType.Coins;
	public int VideoRewardCoins = 500;

	/// <summary>Set only by a test: the next video is watched to the end, the next purchase paid.</summary>
	internal static bool TestVideoWatched, TestPurchasePaid;

	void Awake()
	{
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void ShowToast(string message) => Debug.Log("[toast] " + message);
	public void RunActions(PageType page, int level, int coins = 0) => Debug.Log("[ads] " + page + " level " + level + " coins " + coins + ": no ad service here");
	public void ShowAchievements() => Debug.Log("[sign-in] achievements: the sign-in service is not available here");
	public void ShowLeaderBoards() => Debug.Log("[sign-in] leaderboards: the sign-in service is not available here");
	public void ShowMoreGames() => Debug.Log("[ads] more games: the ad service is not available here");

	public void ShowRewardVideoWithCallback(Action<bool> callback)
	{
		bool watched = TestVideoWatched;
		TestVideoWatched = false;
		Debug.Log("[ads] reward video " + (watched ? "watched" : "not shown: no ad service here"));
		if (watched) CallbacksController.instance.VideoRewardCallback(true);
		callback?.Invoke(watched);
	}

	/// <summary>Names the product by its index in the consumable or non-consumable list.</summary>
	public void BuyItem(int index, bool isNonConsumable, Action<bool> callback)
	{
		string product = (isNonConsumable ? InAppController.instance.NonConsumableProducts : InAppController.instance.ConsumableProducts)[index];
		bool paid = TestPurchasePaid;
		TestPurchasePaid = false;
		Debug.Log("[billing] " + product + (paid ? " paid" : " not bought: no billing service here"));
		if (paid) CallbacksController.instance.InAppCallBacks(product);
		callback?.Invoke(paid);
	}
}

public class InAppController : MonoBehaviour
{
	public static InAppController instance;
	public string[] ConsumableProducts, NonConsumableProducts;

	void Awake()
	{
		instance = this;
	}
}
