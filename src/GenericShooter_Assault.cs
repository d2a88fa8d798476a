using UnityEngine;

/// <summary>
/// A gun of the ground player: its sounds, its scale when shown and the weapon root's animation.
/// </summary>
public class GenericShooter_Assault : MonoBehaviour
{
	public bool Weapondeselected;
	public Vector3 Scalevalues = Vector3.one;
	public AudioSource[] Allsounds;
	public Animator Weaponrootanim;
	public int Animtype;

	public void Muteallsounds(bool status)
	{
		for (int i = 0; i < Allsounds.Length; i++)
		{
			Allsounds[i].mute = status;
		}
	}

	public void Checkweaponrootanimtype()
	{
		Weaponrootanim.SetInteger("Weapontype", Animtype);
	}
}
