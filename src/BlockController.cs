using UnityEngine;

/// <summary>
/// The third-person body of a player, the one other players see.
/// </summary>
public class BlockController : MonoBehaviour
{
	public static BlockController mee;
	public PhotonView PV;
	public Animator MAnimator;

	void Awake()
	{
		// The own player's body, in multiplayer the one this client runs.
		if (PV.isMine)
			mee = this;
	}

	public void CrouchDown()
	{
		MAnimator.SetBool("Crouch", true);
	}

	public void CrouchUp()
	{
		MAnimator.SetBool("Crouch", false);
	}

	[PunRPC]
	void RunRpc()
	{
		MAnimator.SetBool("Run", true);
	}

	[PunRPC]
	void IdleRpc()
	{
		MAnimator.SetBool("Run", false);
	}
}
