/*
 * Moves the shared player to this spawn point at start and draws a green sphere there in the
 * editor.
 */
using UnityEngine;

public class Setplayerposition : MonoBehaviour {

	void Start () {
        if (playercontroller.Obj)
        {
            playercontroller.Obj.transform.position = transform.position;

        }
	}

    #region [GIZMOS]
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.position, 1);
    }
    #endregion
}
