/*
 * Starts hidden in Awake. Open shows the coins as a plus sign and number, and Close hides the
 * popup again.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsAddedPopUp : MonoBehaviour {
	public static CoinsAddedPopUp instance;
	public Text Coinstext;

	void Awake()
	{
		instance = this;
		gameObject.SetActive (false);
	}

	public void Open(int coins, AdManager.RewardDescType rewardDescType)
	{
		Coinstext.text = "+" + coins;
		gameObject.SetActive (true);
	}

	public void Close()
	{
		gameObject.SetActive (false);
	}
}
