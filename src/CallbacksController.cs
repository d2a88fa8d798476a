/*
 * Turns rewarded-video results and in-app purchase results into coins, unlock flags and UI
 * refreshes. For a video reward, the ad manager's current reward type decides what happens, and
 * only the coin type adds cash, through AddCoins. For a purchase, the product ID is compared
 * case-insensitively with the in-app controller's consumable and non-consumable ID lists. A match
 * writes flags to PlayerPrefs and refreshes whichever related page is currently loaded. Callers
 * reach this through the static instance, which exists only after Awake has run.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class CallbacksController : MonoBehaviour
{
	#region Intilaization
	/// <summary>
	/// Assigned in Awake, so any later instance that wakes replaces the earlier one.
	/// </summary>
	public static CallbacksController instance;

	private void Awake()
	{
		instance = this;
	}
	#endregion

	#region CallBacks
	/// <summary>
	/// When isRewarded is false, no reward of any type is granted.
	/// </summary>
	public void VideoRewardCallback(bool isRewarded)
	{
		if (isRewarded)
		{
			switch (AdManager.instance.VideoRewardType)
			{
				case AdManager.RewardType.Coins:
					Debug.Log("------ Give coins as reward");
					// The default Coins reward type makes AddCoins skip the popup, so it only adds
					// cash and refreshes the store.
					AddCoins(AdManager.instance.VideoRewardCoins);
					break;
				case AdManager.RewardType.DoubleCoins:
					Debug.Log("----- Give Double coins as reward");
					break;
				case AdManager.RewardType.Resume:
					Debug.Log("----- Resume Game play");
					break;
			}
		}
	}

	public void InAppCallBacks(string productID)
	{
		// Runs before any ID check, so every product, including the coin pack, turns on the NoAds
		// flag.
		PlayerPrefs.SetString("NoAds", "true");
		// This is a separate if, not part of the else-if chain below, so the non-consumable checks
		// still run after a coin purchase.
		if (string.Equals(productID, InAppController.instance.ConsumableProducts[0], StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log(" coins added----- Purchase Success product ID=" + productID);
			Upgradepage.Addcash(25000);
			if (Dallelix_RoomSelection.mee != null)
			{
				Dallelix_RoomSelection.mee.CheckCashfunc();
			}
		}
		if (string.Equals(productID, InAppController.instance.NonConsumableProducts[0], StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("Purchase Success product ID=" + productID);
		}
		else if (string.Equals(productID, InAppController.instance.NonConsumableProducts[1], StringComparison.OrdinalIgnoreCase) || string.Equals(productID, InAppController.instance.NonConsumableProducts[4], StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("Purchase Success product ID=" + productID);
			// A string of '1' characters written to the guns key, then the upgrade page and its
			// unlock-all button are refreshed if that page exists.
			PlayerPrefs.SetString(Upgradepage.Gunsunlocked, "11111111111111111111111111111111111");
			if (Upgradepage.Obj)
			{
				Upgradepage.Obj.CheckGuns();
				if (Upgradepage.Obj.Unlockallbutton.GetComponent<Checkunlockbutton>())
				{
					Upgradepage.Obj.Unlockallbutton.GetComponent<Checkunlockbutton>().Checkbuttonstatus();
				}
			}
		}
		else if (string.Equals(productID, InAppController.instance.NonConsumableProducts[2], StringComparison.OrdinalIgnoreCase) || string.Equals(productID, InAppController.instance.NonConsumableProducts[5], StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("Purchase Success product ID=" + productID);
			// Writes 50 to the missions-unlocked key, then refreshes the mission page and its
			// button only if loaded.
			PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, 50);
			if (Missionselectionpage.Obj)
			{
				Missionselectionpage.Obj.CheckAllLevels();
				if (Missionselectionpage.Obj.Unlockallchallenges.GetComponent<Checkunlockbutton>())
				{
					Missionselectionpage.Obj.Unlockallchallenges.GetComponent<Checkunlockbutton>().Checkbuttonstatus();
				}
			}
		}
		else if (string.Equals(productID, InAppController.instance.NonConsumableProducts[3], StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("Purchase Success product ID=" + productID);
			// This product applies both the gun unlock and the mission unlock from the branches
			// above.
			PlayerPrefs.SetString(Upgradepage.Gunsunlocked, "11111111111111111111111111111111111");
			if (Upgradepage.Obj)
			{
				Upgradepage.Obj.CheckGuns();
				if (Upgradepage.Obj.Unlockallbutton.GetComponent<Checkunlockbutton>())
				{
					Upgradepage.Obj.Unlockallbutton.GetComponent<Checkunlockbutton>().Checkbuttonstatus();
				}
			}
			PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, 50);
			if (Missionselectionpage.Obj)
			{
				Missionselectionpage.Obj.CheckAllLevels();
				if (Missionselectionpage.Obj.Unlockallchallenges.GetComponent<Checkunlockbutton>())
				{
					Missionselectionpage.Obj.Unlockallchallenges.GetComponent<Checkunlockbutton>().Checkbuttonstatus();
				}
			}
		}
		else if (string.Equals(productID, InAppController.instance.NonConsumableProducts[6], StringComparison.OrdinalIgnoreCase))
		{
			Debug.Log("Purchase Success product ID=" + productID);
			// Same pattern for characters, with a shorter string of '1' characters.
			PlayerPrefs.SetString(Upgradepage.Charactersunlocked, "1111111111111111111");
			if (Characterselection.mee)
			{
				Characterselection.mee.CheckChars();
				if (Characterselection.mee.Unlockallbutton.GetComponent<Checkunlockbutton>())
				{
					Characterselection.mee.Unlockallbutton.GetComponent<Checkunlockbutton>().Checkbuttonstatus();
				}
			}
		}
	}
	#endregion


	/// <summary>
	/// The popup opens only for reward types other than Coins and WatchVideoAgain. For example,
	/// DoubleCoins with 100 coins adds 100 cash and opens the popup.
	/// </summary>
	public void AddCoins(int coins, AdManager.RewardDescType rewardDescType = AdManager.RewardDescType.WatchVideo, AdManager.RewardType rewardType = AdManager.RewardType.Coins)
	{
		Upgradepage.Addcash(coins);
		if (rewardType != AdManager.RewardType.WatchVideoAgain && rewardType != AdManager.RewardType.Coins)
		{
			CoinsAddedPopUp.instance.Open(coins, rewardDescType);
		}
		if (Storepage.Obj)
			Storepage.Obj.CheckCash();
	}
}
