/*
 * Runs a tap-to-punch fight against one entry of enermy_arr. battle_start shows the battle UI,
 * activates only the chosen enemy, resets hp and the punch gauge, and starts the "battle"
 * coroutine. Each btn_battle_attack raises the gauge and deals damage by gauge tier. The coroutine
 * drains the gauge and calls battle_end(1) once hp reaches zero or below. battle_end closes UI 24
 * and, on a win, grants a random reward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class battle_script : MonoBehaviour {
	public Image[] bttale_hp_bar;
	public Text[] battle_hp_text;
	
	public Text[] battle_lv_text;
	
	public Image bttale_punch_gage;
	
	private float punch_stats;
	
	private int enermy_hp_now;
	
	public int enermy_num;
	
	public bool battle_onoff;
	public GameObject enermy_face_object;
	public float battle_gage_decrement;
	
	public void battle_start(){
		h.script._world.ui_enter(24);
		
		for(int i=0; i<h.script._all_stats.enermy_arr.Length; i++){
			h.script._all_stats.enermy_arr[i].enermy_object.SetActive(false);
		}
		h.script._all_stats.enermy_arr[enermy_num].enermy_object.SetActive(true);
		
		enermy_hp_now = h.script._all_stats.enermy_arr[enermy_num].hp;
		
		battle_lv_text[1].text = h.script._all_stats.enermy_arr[enermy_num].level.ToString();
		
		battle_gage_decrement = h.script._all_stats.enermy_arr[enermy_num].gage_decrement;
		
		punch_stats = 0;
		bttale_punch_gage.fillAmount = punch_stats;
		
		
			
		check_battle_stats();
		
		// It is started by name so that StopCoroutine("battle") in battle_end can stop it.
		StartCoroutine("battle");
		battle_onoff = true;
		
	}
	public void battle_end(int v){
		if(v.Equals(1)){
			battle_onoff = false;
			StopCoroutine("battle");
			
			h.script._world.ui_exit(24);
			
			// Random.Range on ints excludes the upper bound, so each case is 0 or 1 with equal
			// odds.
			switch(Random.Range(0, 2)){
				case 0:
					h.script._world.effect(6);
					h.script._world.dia++;
					break;
				case 1:
					h.script._world.effect(5);
					// The gold reward is between 50 and 19999 inclusive.
					h.script._world.gold += Random.Range(50, 20000);
					break;
			}
			
			
		}
		else {
			battle_onoff = false;
			StopCoroutine("battle");
			
			h.script._world.ui_exit(24);
			
		}
	}
	private IEnumerator battle(){
		// The loop runs until battle_end stops it. After a win it waits 1 second per pass.
		while(gameObject != null){	
			if(enermy_hp_now > 0){
				
				if(punch_stats > 0){
					punch_stats -= battle_gage_decrement;
					bttale_punch_gage.fillAmount = punch_stats;
					yield return new WaitForSeconds(0.033f);
				}
				else {
					yield return new WaitForSeconds(0.033f);
				}
				
			}
			else {
				battle_end(1);
				yield return new WaitForSeconds(1);
			}
		}
	
	}
	private void check_battle_stats(){
		h.script._battle.battle_hp_text[1].text = enermy_hp_now + "/" + h.script._all_stats.enermy_arr[enermy_num].hp.ToString();
		// Example: 30 hp left of 120 gives a fill of 0.25.
		bttale_hp_bar[1].fillAmount = (float)enermy_hp_now/h.script._all_stats.enermy_arr[enermy_num].hp;
		
		
		h.script._world.check_PlayerhelthData();
	}
	public void btn_battle_attack(){
		h.script._player_stats.effectsound_play(10);
		// Each tap adds 0.05 until the gauge reaches 1, so the gauge can build up only while taps
		// outpace the drain.
		if(punch_stats < 1){
			punch_stats += 0.05f;
		}
		
		bttale_punch_gage.fillAmount = punch_stats;
		
		// Damage tiers are: gauge up to 0.5 deals 1, above 0.5 up to 0.8 deals 3, and higher deals
		// 9. With the bat effect these become 2, 5 and 12.
		if(punch_stats <= 0.5f){
			if(h.script._player_stats.itemeffect_bat){
				enermy_hp_now -= 2;
			}
			else {
				enermy_hp_now -= 1;
			}
		}
		else if(punch_stats > 0.5f && punch_stats <= 0.8f){
			if(h.script._player_stats.itemeffect_bat){
				enermy_hp_now -= 5;
			}
			else {
				enermy_hp_now -= 3;
			}
		}
		else {
			if(h.script._player_stats.itemeffect_bat){
				enermy_hp_now -= 12;
			}
			else {
				enermy_hp_now -= 9;
			}
		}
		
		
		
		
		
		check_battle_stats();
	}
}
