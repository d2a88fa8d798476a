/*
 * Each enable fires animator trigger "num"+index; index 2 fires "num2".
 */
using UnityEngine;

public class AnimCharacter : MonoBehaviour {

    public Animator animator;
    public int index;

    private void OnEnable()
    {
        animator.SetTrigger("num"+index);
        Debug.Log(index+" --- ");
    }

}
