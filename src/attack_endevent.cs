/*
 * When an animator state exits while world time is on, this resets chr_attackstop to 0.
 */
using UnityEngine;

public class attack_endevent : StateMachineBehaviour {
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		if(h.script._world.time_onoff){
			
			h.script._world.chr_attackstop = 0;
		
		}
	}
}
