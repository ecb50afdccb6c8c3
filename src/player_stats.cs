/*
 * Holds the bat flag and passes effect sounds to world_stats.sound_play.
 */
using UnityEngine;

public class player_stats : MonoBehaviour {
	public bool itemeffect_bat;
	
	public void effectsound_play(int a){
		h.script._world.sound_play(a);
	}
}
