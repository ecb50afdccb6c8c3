using UnityEngine;

public class player : MonoBehaviour {
	public GameObject[] btn_move;
	public Sprite[] btn_move_downimg;
	public bool canAutoPlay;
	public GameObject atk_spot;
	public int spot_stats;
	
	/// <summary>
	/// Marks the attack as held; a new swing starts only when the last one has ended (chr_attackstop 0).
	/// </summary>
	public void attack(){
		h.script._world.attack_on = 1;
		if(h.script._world.chr_attackstop.Equals(0)){
			h.script._world.chr_attackstop = 1;
			GetComponent<Animator>().SetTrigger("attack");
		}
	}
}
