using UnityEngine;

/// <summary>
/// A bot of a multiplayer room, run by the master client.
/// </summary>
public class CommonPlayerScript : MonoBehaviour
{
	public PhotonView _photonview;

	/// <summary>
	/// The new master takes over the bot.
	/// </summary>
	public void SetAiData()
	{
		_photonview.owner = PhotonNetwork.player;
		GetComponent<AIproperties>().Enableallcomponents();
		Debug.Log(name + " is now run by " + PhotonNetwork.player.NickName);
	}
}
