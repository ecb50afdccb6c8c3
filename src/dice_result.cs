/*
 * When the dice animation state exits, this calls the world's cookie result handler.
 */
using UnityEngine;

public class dice_result : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		h.script._world.cookie_result_event();
	}
}
