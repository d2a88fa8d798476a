using UnityEngine;

/// <summary>
/// Flies the helicopter forward while Movechopper, and drops the level's AI skydivers from it.
/// </summary>
public class CreateAIfromchopper : MonoBehaviour
{
	public float Speed = 20f;
	public bool Movechopper = true;
	public GameObject AIskydiver;
	public float Dropinterval = 1.5f;
	int Dropped;

	void Start()
	{
		// Multiplayer bots wait on the ground, so only a campaign level drops skydivers.
		if (!Menupage.IsMultiplayer)
			InvokeRepeating("Dropskydiver", 2f, Dropinterval);
	}

	void Update()
	{
		if (Movechopper)
			transform.position += transform.forward * Speed * Time.deltaTime;
	}

	void Dropskydiver()
	{
		if (Dropped >= UIcontrol.Obj.LevelEnemycountvalues[UIcontrol.Levelselected - 1])
		{
			CancelInvoke("Dropskydiver");
			return;
		}
		Dropped++;
		GameObject skydiver = Instantiate(AIskydiver, transform.position - transform.up * 5f, transform.rotation);
		skydiver.name = "AIskydiver" + Dropped;
		skydiver.SetActive(true);
	}
}
