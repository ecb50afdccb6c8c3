/*
 * Starts the battle when this animator state exits.
 */
using UnityEngine;

public class battle_start : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		h.script._battle.battle_start();
	}
}
