using UnityEngine;

/// <summary>
/// On a skydiver: when it lands, a ground enemy takes its place.
/// </summary>
public class CreateAIplayer : MonoBehaviour
{
	public GameObject Groundenemy;

	public void Createplayernow(string aa)
	{
		Vector3 rot = transform.eulerAngles;
		GameObject enemy = Instantiate(Groundenemy, transform.position, Quaternion.Euler(0f, rot.y, 0f));
		enemy.name = name + "_ground";
		enemy.SetActive(true);
		if (UIcontrol.Obj)
			UIcontrol.Obj.AllAIagents.Add(enemy.GetComponent<AIproperties>());
	}
}
