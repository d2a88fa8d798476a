using TacticalAI;
using UnityEngine;

/// <summary>
/// A ground enemy: a TacticalAI agent that the level counts. In multiplayer the agents are the bots
/// that fill empty seats.
/// </summary>
public class AIproperties : MonoBehaviour
{
	/// <summary>
	/// Bots alive in the room; they count as players.
	/// </summary>
	public static int AICount;
	public HealthScript Healthref;
	public Behaviour[] Allcomponents;
	public Animator Aianimator;
	public bool Issearching;
	bool Iscounted;

	public void SetSearchbehaviournow()
	{
		Issearching = true;
		Aianimator.SetBool("Search", true);
	}

	public void Disableallcomponents()
	{
		for (int i = 0; i < Allcomponents.Length; i++)
		{
			Allcomponents[i].enabled = false;
		}
	}

	public void Enableallcomponents()
	{
		for (int i = 0; i < Allcomponents.Length; i++)
		{
			Allcomponents[i].enabled = true;
		}
	}

	void Update()
	{
		// Whatever killed the agent (bullet, grenade, rocket or final bullet), its death counts once.
		if (Iscounted || !Healthref.isDead)
			return;
		Iscounted = true;
		if (Menupage.IsMultiplayer)
			AICount--;
		UIcontrol.Noofenemieskilled += 1;
		UIcontrol.Obj.Settarget();
		UIcontrol.Obj.CheckAliveCountfunc(Menupage.IsMultiplayer ? gameObject : null);
		UIcontrol.Obj.CheckLastkill();
	}
}
