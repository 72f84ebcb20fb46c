using UnityEngine;

/// <summary>
/// Resets the Radar trigger flag as soon as the state is entered, so it plays only once.
/// </summary>
public class RadarAnimation : StateMachineBehaviour {

    // OnStateEnter is called when a transition starts and the state machine starts to evaluate this state
    override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        animator.SetBool("Radar", false);
    }

   }
