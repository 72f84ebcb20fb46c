using UnityEngine;

/// <summary>
/// Clears the Animator's "Shoot" bool when the attached state is entered, so each press triggers
/// the animation once.
/// </summary>
public class ShootAnimation : StateMachineBehaviour {

   override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Shoot", false);
    }

    
}
