using TacticalAI;
using UnityEngine;

/// <summary>
/// The weapon, on the ground camera: while shooting is enabled it fires along the view at the gun's
/// rate, or launches rockets when the launcher is out.
/// </summary>
public class raycastfire : MonoBehaviour
{
	public static bool IsShooting;
	public bool CheckIsLauncher;
	public float Firerate = 0.15f, Launcherrate = 1f, Range = 300f;
	public Projectile Launcher;
	public GameObject[] Muzzleflashes;
	public AudioSource Shotsource;
	float nextfire;

	void Update()
	{
		IsShooting = UIcontrol.Enableshoot;
		for (int i = 0; i < Muzzleflashes.Length; i++)
			Muzzleflashes[i].SetActive(IsShooting && !CheckIsLauncher);
		if (!IsShooting || Time.time < nextfire)
			return;
		if (CheckIsLauncher)
		{
			nextfire = Time.time + Launcherrate;
			// A rocket spends one of the launchers bought in the shop.
			if (PlayerPrefs.GetInt(Upgradepage.Launchersavailable) > 0)
			{
				PlayerPrefs.SetInt(Upgradepage.Launchersavailable, PlayerPrefs.GetInt(Upgradepage.Launchersavailable) - 1);
				Launcher.FireNow();
			}
			return;
		}
		nextfire = Time.time + Firerate;
		Shotsource.Play();
		Fire();
	}

	void Fire()
	{
		RaycastHit hit;
		if (!Physics.Raycast(transform.position, transform.forward, out hit, Range))
			return;
		if (Poolmanager.Obj)
		{
			GameObject effect = Poolmanager.Obj.GetPoolobject(0);
			if (effect != null)
				effect.transform.position = hit.point;
		}
		int damage = playercontroller.Obj.Assignweapondamagevalue;
		if (hit.transform.root.GetComponent<AIplayerflycontroller>())
		{
			hit.transform.root.GetComponent<AIplayerflycontroller>().CheckHealth(damage);
			return;
		}
		HitBox hitbox = hit.transform.GetComponent<HitBox>();
		if (hitbox == null || hitbox.myScript.isDead)
			return;
		bool head = hit.collider.name == "NeckHead";
		// The shot that would make the level's last kill becomes the final bullet, which kills.
		if (!Menupage.IsMultiplayer && hitbox.myScript.health - damage <= 0 && UIcontrol.Noofenemieskilled + 1 >= UIcontrol.Leveltarget)
		{
			hitbox.myScript.health -= damage;
			Finalbullet.Finalcharacterpos = hit.point;
			playercontroller.Obj.Enablefinalbulletnow();
			if (head)
				Headshot();
			return;
		}
		hitbox.ApplyDamage(damage, 10f, transform.forward, false, false);
		if (head && hitbox.myScript.isDead)
			Headshot();
	}

	/// <summary>A kill through the head counts, and the headshot sign shows for a moment.</summary>
	void Headshot()
	{
		UIcontrol.Noofheadshots++;
		UIcontrol.Obj.Headshotobj.SetActive(true);
		Invoke("Hideheadshot", 1f);
	}

	void Hideheadshot()
	{
		UIcontrol.Obj.Headshotobj.SetActive(false);
	}
}
