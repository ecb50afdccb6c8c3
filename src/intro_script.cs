/*
 * Runs the title scene. On Start it loads saved settings into the singleton, marks the selected
 * language button and applies mute settings. Starting play either loads scene 1 or, on a first run
 * with no tutorial flag, plays the story intro. Story pages step forward through coroutines that
 * slide a cover panel with DOTween and then re-show the next button. After the last page, scene 1
 * loads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

using DG.Tweening;

public class intro_script : MonoBehaviour {
	public GameObject pop_loading;
	
	//Language
	public GameObject pop_lang_selet;
	public GameObject pop_other_games;
	
	public GameObject[] btn_lang;
	public Sprite[] btn_sprite;
	
	
	
	//stroy
	public GameObject pop_intro;
	public GameObject[] intro;
	
	/// <summary>
	/// Index of the visible intro page. Next raises it and back lowers it.
	/// </summary>
	private int intro_num;
	
	public AudioClip[] sound_menu_intro;
	
	public GameObject btn_start_withintro;
	public GameObject btn_next; 
	public GameObject btn_previous;
	
	public Transform story_cover;
	
	public GameObject sound_object;
	
	public AdsManager adsManager;
	public GameObject leaf;
	public GameObject health;
	
	public bool startByCleanData;
	
	void Awake () {
		// Caps the frame rate for this and later scenes, since the setting is global.
		Application.targetFrameRate = 30;
	}
	void Start () {
		adsManager.InitializeAds();
		PersistentSingleton<RONativeBridge>.Instance.CallFromUnity("authenticateLocalPlayer", string.Empty);
		
		// Settings are stored as strings and parsed with int.Parse, which throws if a stored value
		// is not numeric. Each one defaults to "0" when missing.
		singletone.Instance.lang_num = int.Parse(SecurityPlayerPrefs.GetString("lang_num", "0"));
		
		//first_time
		singletone.Instance.first_time = int.Parse(SecurityPlayerPrefs.GetString("first_time", "0"));
		
		//ending
		singletone.Instance.ending_complete = int.Parse(SecurityPlayerPrefs.GetString("Ending_complete", "0"));
		
		//BGM_onoff
		singletone.Instance.BGM_onoff = int.Parse(SecurityPlayerPrefs.GetString("BGM_onoff", "0"));
		
		//Effect_sound_onoff
		singletone.Instance.effect_sound_onoff = int.Parse(SecurityPlayerPrefs.GetString("Effect_sound_onoff", "0"));
		
		//On_tutorial
		singletone.Instance.On_tutorial = int.Parse(SecurityPlayerPrefs.GetString("On_tutorial_v2", "0"));
		
		
		check_lang();
		check_intro_sound();
		// Re-applying the saved language also plays a click and saves lang_num again.
		btn_Language(singletone.Instance.lang_num);
	}
	public void btn_game_start(){
		
		leaf.SetActive(false);
		health.SetActive(false);
		
		// Only when both first_time and On_tutorial are 0 does the intro play. Otherwise the
		// loading popup shows and scene 1 loads.
		if(singletone.Instance.first_time.Equals(0) && singletone.Instance.On_tutorial.Equals(0)){
			StartCoroutine(IE_BTN_NextAnimStart());
			btn_previous.SetActive(false);
		}else {
			pop_loading.SetActive(true);
			SceneManager.LoadScene(1);
		}
	}
	public void btn_game_start_withintro(){
		leaf.SetActive(false);
		health.SetActive(false);
		
		StartCoroutine(IE_BTN_NextAnimStart());
		btn_previous.SetActive(false);
	}
	public void btn_Language(int a){
		singletone.Instance.lang_num = a;
		check_lang();
		
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[1], 1.0F);
		
		SecurityPlayerPrefs.SetString("lang_num", singletone.Instance.lang_num.ToString());
        SecurityPlayerPrefs.Save();
	}
	public void check_lang(){
		for(int i=0; i<btn_lang.Length; i++){
			btn_lang[i].GetComponent<Image>().sprite = btn_sprite[0];
		}
		//on
		btn_lang[singletone.Instance.lang_num].GetComponent<Image>().sprite = btn_sprite[1];
	}
	public void check_intro_sound(){
		
		
		// A stored value of 1 means muted, so volume is set to 0. Other values leave the volume
		// unchanged.
		if(singletone.Instance.BGM_onoff.Equals(1)){
			sound_object.GetComponent<AudioSource>().volume = 0;
		}
		if(singletone.Instance.effect_sound_onoff.Equals(1)){				
			GetComponent<AudioSource>().volume = 0;
		}
	}
	
	//pop_lang
	public void btn_pop_lang_active(){
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[0], 1.0F);
		pop_lang_selet.SetActive(true);
	}
	public void btn_pop_lang_unactive(){
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[2], 1.0F);
		pop_lang_selet.SetActive(false);
	}
	
	//pop_othergames
	public void btn_pop_othergames_active(){
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[0], 1.0F);
		pop_other_games.SetActive(true);
	}
	public void btn_pop_othergames_unactive(){
		GetComponent<AudioSource>().PlayOneShot(sound_menu_intro[2], 1.0F);
		pop_other_games.SetActive(false);
	}
	
	public void btn_storelink(int a){
		// Only case 0 opens a store page. Other values do nothing.
		switch(a){
			case 0:
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.game");
			break;
		}
	}
	/////////////////////////////////////////////////////
	public void btn_intro_next(){
		// Pages advance while intro_num is at most 10. The coroutine then raises it to at most 11,
		// so intro needs at least 12 entries. After that, the next tap loads scene 1.
		if(intro_num <= 10){
			StartCoroutine(IE_BTN_NextAnim());
			
		}
		else {
			pop_loading.SetActive(true);
			SceneManager.LoadScene(1);
		}
	}
	public IEnumerator IE_BTN_NextAnimStart(){
		pop_intro.SetActive(true);
		
		// The first child stays hidden until the cover has moved away.
		pop_intro.transform.GetChild(0).gameObject.SetActive(false);
		
		
		
		
		story_cover.gameObject.SetActive(true);
		Vector2 size = ROHelper.GetUIRootCanvasSize(story_cover.transform);
		
		story_cover.GetComponent<RectTransform>().anchoredPosition  = new Vector2(0, 0);
		// The cover moves one canvas height plus 5 units down from 0 over 0.3 seconds.
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(-size.y-5, 0.3f);
		
		btn_next.transform.localScale = Vector3.zero;
		btn_next.SetActive(false);
		
		yield return new WaitForSeconds(0.6f);
		
		pop_intro.transform.GetChild(0).gameObject.SetActive(true);
		
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(0, 0.3f);
		
		// With the two waits, the next button reappears about 1.7 seconds after the cover starts
		// returning.
		yield return new WaitForSeconds(0.7f);
		
		yield return new WaitForSeconds(1.0f);
		btn_next.SetActive(true);
		btn_next.transform.DOScale(1, 0.2f).SetEase(Ease.OutBack);
	}
	public IEnumerator IE_BTN_NextAnim(){
		
		Vector2 size = ROHelper.GetUIRootCanvasSize(story_cover.transform);
		
		story_cover.GetComponent<RectTransform>().anchoredPosition  = new Vector2(0, 0);
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(-size.y-5, 0.3f);
		
		btn_next.transform.DOScale(0, 0.2f).SetEase(Ease.InBack);
		// Disabling the button stops repeated taps from starting overlapping transitions while the
		// page changes.
		btn_next.GetComponent<Button>().interactable = false;
		
		yield return new WaitForSeconds(0.2f);
		btn_next.SetActive(false);
		yield return new WaitForSeconds(0.3f);
		
		intro_num++;
		for(int i=0; i<intro.Length; i++){
			intro[i].SetActive(false);
		}
		// The counter rises before the page switch, so the page shown is the new index.
		intro[intro_num].SetActive(true);
		
		story_cover.GetComponent<RectTransform>().DOAnchorPosY(0, 0.3f);
		yield return new WaitForSeconds(1.0f);
		btn_next.SetActive(true);
		btn_next.GetComponent<Button>().interactable = true;
		btn_next.transform.DOScale(1, 0.2f).SetEase(Ease.OutBack);
	}
	public void btn_intro_back(){
		// Back switches pages at once, with no animation, and never goes below page 0.
		if(intro_num >= 1){
			intro_num--;
			
			for(int i=0; i<intro.Length; i++){
				intro[i].SetActive(false);
			}
			intro[intro_num].SetActive(true);
		}
	}
	/////////////////////////////////////////////////////
	
	public void test_day_reset(){
		// Clears every saved setting, including language, tutorial and ending flags.
		SecurityPlayerPrefs.DeleteAll();
	}
}
