using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The play scene's shared state: money, attack flags, panels, sounds and effects, reached through
/// h.script._world.
/// </summary>
public class world_stats : MonoBehaviour {
	public bool time_onoff = true;
	public int chr_attackstop;
	public int attack_on;
	public int gold;
	public int dia;
	public int[] machine_level;
	public Sprite[] num_image;
	public int playerGPS_target;
	public long Interval;
	
	public GameObject[] ui_arr;
	public AudioClip[] sound_arr;
	public Text gold_text;
	public Text dia_text;
	public int hp;
	public int max_hp;
	
	void Start () {
		check_moneyData();
		singletone.Instance.Check_time_GM();
	}
	void OnApplicationQuit () {
		singletone.Instance.Check_lasttime_GM();
	}
	public void ui_enter(int a){
		ui_arr[a].SetActive(true);
	}
	public void ui_exit(int a){
		ui_arr[a].SetActive(false);
	}
	public void effect(int a){
		h.script._objPool.Alloc(a);
	}
	public void sound_play(int a){
		// A stored 1 mutes the effect sounds, as on the title scene.
		if(!singletone.Instance.effect_sound_onoff.Equals(1)){
			GetComponent<AudioSource>().PlayOneShot(sound_arr[a], 1.0F);
		}
	}
	public void check_moneyData(){
		gold_text.text = gold.ToString();
		dia_text.text = dia.ToString();
	}
	/// <summary>
	/// The player's side of the battle UI is index 0; the enemy's is 1.
	/// </summary>
	public void check_PlayerhelthData(){
		h.script._battle.battle_hp_text[0].text = hp + "/" + max_hp.ToString();
		h.script._battle.bttale_hp_bar[0].fillAmount = (float)hp/max_hp;
	}
	public void cookie_result_event(){
		int result = Random.Range(0, h.script._all_stats.cookie_price_arr.Length);
		gold += h.script._all_stats.cookie_price_arr[result];
		check_moneyData();
	}
}
