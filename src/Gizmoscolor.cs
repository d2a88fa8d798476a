/*
 * Draws a solid sphere of Gizmoscolornew and Radius at this object in the Scene view.
 */
using UnityEngine;

public class Gizmoscolor : MonoBehaviour
{
	public Color Gizmoscolornew;

	public float Radius = 5f;

	private void OnDrawGizmos()
	{
		Gizmos.color = Gizmoscolornew;
		Gizmos.DrawSphere(transform.position, Radius);
	}
}
