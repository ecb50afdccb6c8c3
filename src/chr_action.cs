/*
 * Handles press and release on the attack button. Pressing shows the pressed sprite and calls
 * player.attack. Releasing restores the sprite and clears world.attack_on, except when auto play
 * is on.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class chr_action : MonoBehaviour , IPointerDownHandler, IPointerUpHandler{
	
	public void OnPointerDown(PointerEventData ped) {
		h.script._player.btn_move[2].GetComponent<UnityEngine.UI.Image>().sprite = h.script._player.btn_move_downimg[5];
		h.script._player.attack();
	}
	public void OnPointerUp(PointerEventData ped) {
		// In auto play, the pressed sprite and attack_on are left as they are.
		if(h.script._player.canAutoPlay) {
			return;
		}
		h.script._player.btn_move[2].GetComponent<UnityEngine.UI.Image>().sprite = h.script._player.btn_move_downimg[4];
		h.script._world.attack_on = 0;
	}
}
