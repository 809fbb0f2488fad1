/*
 * Animator state behaviour whose enter, update, exit and IK callbacks all have empty bodies, so
 * attaching it changes nothing.
 */
using UnityEngine;

public class AnimationStateMachineHandler : StateMachineBehaviour {

	override public void OnStateUpdate(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){}

	override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){}
	
	override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){}
	
	override public void OnStateIK(Animator animator, AnimatorStateInfo stateInfo, int layerIndex){}
}
