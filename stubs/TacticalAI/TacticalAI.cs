// Stand-in for the TacticalAI framework (not the framework itself), written from the scripts'
// calls: hit boxes that pass damage to the agent's health script, which kills the agent at health 0
// or less, and the target priority. No navigation; the agents' weapon is in AgentWeapon.cs.
using System.Collections;
using UnityEngine;

namespace TacticalAI
{
	public class HealthScript : MonoBehaviour
	{
		public float health = 100f;
		public bool isDead;

		/// <summary>Kills the agent once its health is 0 or less: its hit boxes stop taking hits.</summary>
		public void DeathCheck(bool IsGrenadeBlast)
		{
			if (isDead || health > 0) return;
			isDead = true;
			Debug.Log(name + " killed" + (IsGrenadeBlast ? " by a blast" : ""));
			foreach (var box in GetComponentsInChildren<HitBox>())
				if (box.GetComponent<Collider>() != null) box.GetComponent<Collider>().enabled = false;
		}
	}

	public class HitBox : MonoBehaviour
	{
		public HealthScript myScript;
		public float damageMultiplier = 1f;

		public void ApplyDamage(float damage, float force, Vector3 direction, bool isCritical, bool isExplosion)
		{
			if (myScript.isDead) return;
			myScript.health -= damage * damageMultiplier;
			myScript.DeathCheck(isExplosion);
		}

		public IEnumerator AddForceVector(Vector3 force)
		{
			var body = GetComponent<Rigidbody>();
			if (body != null) body.AddForce(force, ForceMode.Impulse);
			yield return null;
		}
	}

	public class TargetScript : MonoBehaviour
	{
		public float targetPriority = 1f;
	}
}
