// Part of the TacticalAI stand-in (not the framework itself): an agent's weapon. No navigation,
// aiming error or animation: while it is enabled and its agent is alive, it fires at a fixed rate at
// the target of highest priority in range and in sight, and hands the hit on to the target's object
// with SendMessage("CheckHealth", damage).
using System.Linq;
using UnityEngine;

namespace TacticalAI
{
	public class AgentWeapon : MonoBehaviour
	{
		/// <summary>Reach in metres, shots a second, and hit points a shot: scene data.</summary>
		public float range, rate;
		public int damage;
		HealthScript agent;
		float nextShot;

		void Awake()
		{
			agent = GetComponent<HealthScript>();
		}

		void Update()
		{
			if (agent.isDead || Time.time < nextShot) return;
			nextShot = Time.time + 1f / rate;
			// Agents are not targets of agents.
			var target = Engine.Objects.Select(o => o.GetComponent<TargetScript>())
				.Where(t => t != null && t.enabled && t.gameObject.activeInHierarchy && t.GetComponent<HealthScript>() == null && InSight(t))
				.OrderByDescending(t => t.targetPriority).FirstOrDefault();
			if (target != null) target.SendMessage("CheckHealth", damage);
		}

		/// <summary>Within range, and a ray from the agent meets no collider before the target's own.</summary>
		bool InSight(TargetScript target)
		{
			Vector3 line = target.transform.position - transform.position;
			return line.magnitude <= range && (!Physics.Raycast(transform.position, line, out RaycastHit hit, line.magnitude) || hit.transform.root == target.transform.root);
		}
	}
}
