// One test a job of the game, on the scenes that the start builds and through its commands, then the rules
// those jobs rest on.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using Etc.Classes.Lang;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests share the engine's static scene, clock, console and settings, so they must not run in
/// parallel.
/// </summary>
public class JobTests {
	/// <summary>
	/// Everything printed, so tests can count lines such as sound or scene messages.
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// Runs before each test: a new empty settings file, effect sounds on, and the console captured
	/// afresh.
	/// </summary>
	public JobTests() {
		// Starts the answer server only on the first call, since SHARE_SERVER is set from then on.
		Scenes.Serve();
		SecurityPlayerPrefs.path = Path.GetTempFileName();
		singletone.Instance.effect_sound_onoff = 0;
		Console.SetOut(output);
	}
	/// <summary>
	/// Saved pairs go in as key, value, key, value; they are held in memory, where the game's reads
	/// find them without a Save.
	/// </summary>
	static void Open(int scene, params string[] saved) {
		for(int i = 0; i < saved.Length; i += 2) SecurityPlayerPrefs.SetString(saved[i], saved[i + 1]);
		SceneManager.loader = Scenes.Load;
		SceneManager.LoadScene(scene);
		// Runs Start on the new scene's scripts, as Main does.
		UnityEngine.Time.Advance(0);
	}
	static void Do(params string[] commands) {
		foreach(string c in commands) {
			Program.Command(c);
			UnityEngine.Time.Advance(0);
		}
	}
	/// <summary>
	/// Throws when no active object has that name.
	/// </summary>
	static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }
	static T Find<T>() { return UnityEngine.Object.FindObjectsOfType<T>().First(); }
	/// <summary>
	/// True only for objects active in the hierarchy.
	/// </summary>
	static bool Shown(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Counts whole output lines equal to text after trimming.
	/// </summary>
	int Count(string text) { return output.ToString().Split('\n').Count(l => l.Trim() == text); }
	/// <summary>
	/// Whole seconds since a fixed local-time base, used to make and check saved play times.
	/// </summary>
	static long Now() { return (long)(DateTime.Now - new DateTime(2017, 1, 1)).TotalSeconds; }

	[Fact]
	public void title_start_reads_settings_and_mutes() {
		Open(0, "BGM_onoff", "1", "first_time", "1");
		Assert.Equal(30, Application.targetFrameRate);
		// The product is 1 only when each line was printed exactly once.
		Assert.Equal(1, Count("ads stand-in: no ads are served here") * Count("sign-in stand-in: authenticateLocalPlayer()"));
		Assert.Equal(1, singletone.Instance.first_time);
		// A saved BGM_onoff of 1 silences sound_object but not intro.
		Assert.Equal(0, Get<AudioSource>("sound_object").volume);
		Assert.Equal(1, Get<AudioSource>("intro").volume);
		Assert.Equal("btn_lang_1", Find<intro_script>().btn_lang[0].GetComponent<Image>().sprite.name);
		Open(0, "Effect_sound_onoff", "1");
		Assert.Equal(0, Get<AudioSource>("intro").volume);
		Assert.Equal(1, Count("sound menu_1"));
	}

	[Fact]
	public void language_popup_and_choice() {
		Open(0);
		Do("tap btn_pop_lang_active", "tap btn_Language 2");
		Assert.Equal(new[] { "btn_lang_0", "btn_lang_0", "btn_lang_1" }, Enumerable.Range(0, 3).Select(i => Get<Image>("btn_lang_" + i).sprite.name));
		Assert.Equal(1, Count("sound menu_0"));
		Do("tap btn_pop_lang_unactive");
		Assert.False(Shown("pop_lang_selet"));
		Assert.Equal(1, Count("sound menu_2"));
		// A new start reads the choice back from the settings file and keeps it.
		SecurityPlayerPrefs.path = SecurityPlayerPrefs.path;
		Open(0);
		Assert.Equal("btn_lang_1", Find<intro_script>().btn_lang[2].GetComponent<Image>().sprite.name);
		Assert.Equal("2", SecurityPlayerPrefs.GetString("lang_num", "0"));
	}

	[Fact]
	public void first_run_opens_the_story() {
		Open(0);
		// Each wait runs frames of 1/30 s: 0.3 is nine frames.
		Do("tap btn_game_start", "wait 0.3");
		Assert.False(Shown("leaf") || Shown("health"));
		Assert.Equal(-1285, Get<RectTransform>("story_cover").anchoredPosition.y, 2);
		Do("wait 0.6");
		Assert.True(Shown("intro_0"));
		Assert.Equal(0, Get<RectTransform>("story_cover").anchoredPosition.y, 2);
		Do("wait 1.2");
		Assert.False(Shown("btn_next"));
		Do("wait 0.4");
		Assert.True(Shown("btn_next"));
		Assert.Equal(1, Get<Transform>("btn_next").localScale.x, 2);
	}

	[Fact]
	public void later_run_loads_the_play_scene() {
		Open(0, "first_time", "1");
		Do("tap btn_game_start");
		Assert.Equal(1, Count("scene 1 loaded"));
		Assert.NotNull(h.script._world);
		Open(0, "first_time", "1");
		Do("tap btn_game_start_withintro", "wait 1");
		Assert.True(Shown("intro_0"));
	}

	[Fact]
	public void story_turns_pages_and_ends_in_play() {
		Open(0);
		Do("tap btn_game_start", "wait 3", "tap btn_intro_next", "wait 0.4");
		Assert.True(Shown("intro_0"));
		Assert.False(Find<intro_script>().btn_next.GetComponent<Button>().interactable);
		Do("wait 0.2");
		Assert.True(Shown("intro_1") && !Shown("intro_0"));
		Do("tap btn_intro_back", "tap btn_intro_back");
		Assert.True(Shown("intro_0") && !Shown("intro_1"));
		for(int i = 1; i <= 11; i++) Do("tap btn_intro_next", "wait 2");
		Assert.True(Shown("intro_11"));
		Do("tap btn_intro_next");
		Assert.Equal(1, Count("scene 1 loaded"));
	}

	[Fact]
	public void other_games_and_store_link() {
		Open(0);
		Do("tap btn_pop_othergames_active", "tap btn_storelink 1");
		Assert.True(Shown("pop_other_games"));
		Assert.DoesNotContain("open ", output.ToString());
		Do("tap btn_storelink 0", "tap btn_pop_othergames_unactive");
		Assert.Equal(1, Count("open https://play.google.com/store/apps/details?id=com.example.game"));
		Assert.False(Shown("pop_other_games"));
	}

	[Fact]
	public void reset_deletes_every_setting() {
		Open(0, "first_time", "1");
		Do("tap test_day_reset");
		SecurityPlayerPrefs.path = SecurityPlayerPrefs.path;
		Assert.Equal("none", SecurityPlayerPrefs.GetString("lang_num", "none"));
		Assert.Equal("none", SecurityPlayerPrefs.GetString("first_time", "none"));
	}

	// Starts scene 0 against the server stand-in's answer and lets game and real time pass until the post is in.
	static GameObject Cross(int code, string key1) {
		CrossServer.resultCode = code;
		CrossServer.key1 = key1;
		// Gives the server thread time to finish any earlier request before the answer changes.
		Thread.Sleep(300);
		// Clears share_control's cached static answer so this scene asks again.
		typeof(share_control).GetField("result", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
		CrossServer.posted = null;
		Open(0);
		GameObject button = Find<share_control>()._androidGameProgressButton;
		// Shown first, so a hide by share_control can be seen.
		button.SetActive(true);
		// Game time goes a second at a time with a short real sleep, ending once the post has
		// arrived and 20 steps have passed, or after 100.
		for(int i = 0; i < 100 && (CrossServer.posted == null || i < 20); i++) {
			UnityEngine.Time.Advance(1);
			Thread.Sleep(50);
		}
		return button;
	}

	[Fact]
	public void cross_promotion_shows_the_button_on_ON() {
		GameObject button = Cross(0, "OFF");
		Assert.False(button.activeSelf);
		button = Cross(0, "ON");
		Assert.True(button.activeSelf);
		// The form body the server received.
		Assert.Equal("appName=monsterwife_share&platform=android&language=chinese&channel=offical", CrossServer.posted);
		int waits = Count("dev:wait");
		UnityEngine.Time.Advance(3);
		Assert.Equal(waits, Count("dev:wait"));
	}

	[Fact]
	public void cross_promotion_keeps_waiting_on_another_code() {
		GameObject button = Cross(1, "OFF");
		Assert.True(button.activeSelf);
		int waits = Count("dev:wait");
		UnityEngine.Time.Advance(3);
		Assert.Equal(waits + 3, Count("dev:wait"));
	}

	[Fact]
	public void strings_by_language() {
		string folder = Directory.CreateTempSubdirectory().FullName;
		File.WriteAllText(Path.Combine(folder, "strings.xml"), "<lang><English><title>Farm</title></English><Korean><title>농장</title></Korean></lang>");
		// Resources.Load("strings") finds strings.xml by its base name in this folder; the setting
		// stays for later tests.
		Resources.folder = folder;
		Lang lang = new Lang("strings", "Korean");
		Assert.Equal("농장", lang.getString("title"));
		// An unknown key gives an empty string.
		Assert.Equal("", lang.getString("missing"));
	}

	[Fact]
	public void traditional_chinese_art() {
		Open(1);
		Do("tap InitLanguage English", "tap InitMainPlayLanguage English");
		Assert.Null(Get<Image>("location_image_0").sprite);
		Do("tap InitLanguage Chinese (Traditional)");
		Assert.Equal("fan_1", Get<Image>("location_image_1").sprite.name);
		Do("tap InitMainPlayLanguage Chinese (Traditional)");
		Assert.Equal("fan_image_1", Get<Image>("location_image_1").sprite.name);
		Assert.Equal("fan_0", Get<SpriteRenderer>("location_sprite_0").sprite.name);
	}

	[Fact]
	public void bound_text_formats_numbers() {
		Open(1);
		h.script._world.gold = 12345;
		Do("tap check_moneyData", "wait 0.1");
		Assert.Equal("12,345", Get<Text>("gold_label").text);
		h.script._world.gold_text.text = "many";
		Do("wait 0.1");
		Assert.Equal("many", Get<Text>("gold_label").text);
	}

	[Fact]
	public void battle_opens_hits_and_rewards() {
		Open(1);
		Do("exit battle_start");
		Assert.True(Shown("battle_ui") && Shown("enemy_0") && !Shown("enemy_1"));
		// The player's numbers come from world.hp set at build; the enemy's from the first
		// enermy_arr entry, hp 10 at level 1.
		Assert.Equal(new[] { "100/100", "10/10", "1" }, new[] { "hp_text_0", "hp_text_1", "lv_text_1" }.Select(n => Get<Text>(n).text));
		Assert.Equal(0, Get<Image>("bttale_punch_gage").fillAmount);
		Do("tap btn_battle_attack");
		Assert.Equal("9/10", Get<Text>("hp_text_1").text);
		Assert.Equal(0.05f, Get<Image>("bttale_punch_gage").fillAmount, 3);
		// Effect sounds are muted from here, so the single sound_10 line is the first tap's.
		singletone.Instance.effect_sound_onoff = 1;
		Do("tap btn_battle_attack");
		Assert.Equal(1, Count("sound sound_10"));
		Do("wait 0.1");
		Assert.True(Get<Image>("bttale_punch_gage").fillAmount < 0.1f);
		for(int i = 0; i < 8; i++) Do("tap btn_battle_attack");
		Do("wait 0.1");
		Assert.False(Shown("battle_ui"));
		// Either reward branch is accepted, each with its own effect object.
		Assert.True(h.script._world.dia == 1 && Shown("effect6_0") || h.script._world.gold >= 50 && Shown("effect5_0"));
	}

	[Fact]
	public void battle_damage_bands_with_and_without_bat() {
		foreach(bool bat in new[] { false, true }) {
			Open(1);
			// Selects the second enemy, hp 60.
			h.script._battle.enermy_num = 1;
			h.script._player_stats.itemeffect_bat = bat;
			Do("exit battle_start");
			// Enemy hp after each of 17 taps: without the bat the first tap leaves 59, a damage of
			// 1; with it 58.
			int[] hp = Enumerable.Range(0, 17).Select(i => { Do("tap btn_battle_attack"); return int.Parse(Get<Text>("hp_text_1").text.Split('/')[0]); }).ToArray();
			// Taps 1 to 9 with the gage up to 0.45, 10 to 15 up to 0.75, 16 and 17 above 0.8.
			Assert.Equal(bat ? new[] { 58, 42, 12, -12 } : new[] { 59, 51, 33, 15 }, new[] { hp[0], hp[8], hp[14], hp[16] });
		}
	}

	[Fact]
	public void battle_end_rewards_either_branch_or_none() {
		Open(1);
		world_stats world = h.script._world;
		// battle_end 0 closes the battle with no reward.
		Do("exit battle_start", "tap battle_end 0");
		Assert.False(Shown("battle_ui"));
		Assert.Equal(0, world.gold + world.dia);
		for(int i = 0; i < 40; i++) {
			int gold = world.gold, dia = world.dia;
			Do("tap battle_end 1");
			// A win gives one dia or between 50 and 19999 gold, never both.
			Assert.True(world.dia == dia + 1 && world.gold == gold || world.dia == dia && world.gold - gold >= 50 && world.gold - gold <= 19999);
		}
		// Over forty wins both branches must appear.
		Assert.True(world.dia > 0 && world.dia < 40);
	}

	[Fact]
	public void attack_button_press_release_and_state_exit() {
		Open(1);
		world_stats world = h.script._world;
		// The second press starts no second animation, since attack triggers only while
		// chr_attackstop is 0.
		Do("press btn_attack", "press btn_attack");
		Assert.Equal("btn_move_5", Get<Image>("btn_attack").sprite.name);
		Assert.Equal(1, Count("player animation attack"));
		Do("release btn_attack");
		Assert.Equal("btn_move_4", Get<Image>("btn_attack").sprite.name);
		Assert.Equal(0, world.attack_on);
		// Leaving the attack state clears chr_attackstop, so a later press can swing again.
		Do("exit attack_endevent");
		Assert.Equal(0, world.chr_attackstop);
		h.script._player.canAutoPlay = true;
		world.time_onoff = false;
		// With auto-play on and time_onoff off, release and state exit leave the button pressed
		// and both flags at 1.
		Do("press btn_attack", "release btn_attack", "exit attack_endevent");
		Assert.Equal("btn_move_5", Get<Image>("btn_attack").sprite.name);
		Assert.Equal(1, world.attack_on * world.chr_attackstop);
	}

	[Fact]
	public void dice_result_adds_a_cookie_price() {
		Open(1);
		Do("exit dice_result");
		// Gold starts at 0, so it ends equal to one of the three cookie prices.
		Assert.Contains(h.script._world.gold, new[] { 10, 50, 100 });
		Assert.Equal(h.script._world.gold.ToString(), Get<Text>("gold_text").text);
	}

	[Fact]
	public void effects_show_digits_at_the_attack_spot_and_go_back() {
		Open(1);
		h.script._player.atk_spot.transform.position = new Vector3(3, 4, 0);
		Do("tap effect 0", "tap effect 1", "tap effect 3");
		Assert.Equal("num_0 num_0 num_7", string.Join(" ", Enumerable.Range(0, 3).Select(i => Get<SpriteRenderer>("effect0_0_digit_" + i).sprite.name)));
		Assert.Equal("num_0 num_5", string.Join(" ", Enumerable.Range(0, 2).Select(i => Get<SpriteRenderer>("effect1_0_digit_" + i).sprite.name)));
		// The effect is placed at the attack spot's height.
		Assert.Equal(4, Get<Transform>("effect3_0").position.y);
		// Effects last just under a second: still shown after 0.9 s, gone by 1.0 s.
		Do("wait 0.9");
		Assert.True(Shown("effect0_0") && Shown("effect1_0") && Shown("effect3_0"));
		Do("wait 0.1");
		Assert.False(Shown("effect0_0") || Shown("effect1_0") || Shown("effect3_0"));
	}

	[Fact]
	public void pool_hands_out_free_objects_and_takes_them_back() {
		Open(1);
		ObjectPoolManager pool = h.script._objPool;
		// Group 3 holds three objects, so a fourth Alloc finds none free.
		GameObject[] taken = Enumerable.Range(0, 3).Select(i => pool.Alloc(3)).ToArray();
		Assert.Equal(3, taken.Distinct().Count());
		Assert.Null(pool.Alloc(3));
		pool.Free(taken[1]);
		// Alloc scans from the start; effect3_0 is still in use, so the freed second object is the
		// first free one.
		Assert.Same(taken[1], pool.Alloc(3));
	}

	[Fact]
	public void field_coin_is_picked_up_by_the_player() {
		Open(1);
		// touch sends the player's collision and trigger to the coin.
		Do("tap effect 2", "touch effect2_0");
		Assert.Equal(2, h.script._world.gold);
		Assert.Equal("2", Get<Text>("gold_text").text);
		Assert.Equal(1, Count("sound sound_17") * Count("effect2_0 animation get"));
		Assert.True(Get<Collider2D>("effect2_0").isTrigger);
		// The coin disappears between 3.4 and 4.6 seconds after pick-up.
		Do("wait 3.4");
		Assert.True(Shown("effect2_0"));
		Do("wait 1.2");
		Assert.False(Shown("effect2_0"));
	}

	[Fact]
	public void spot_icons_track_the_player() {
		Open(1);
		Do("touch spot_2");
		Assert.Equal(2, h.script._player.spot_stats);
		// spot_2's GPS_target of 20, set when the scene was built.
		Assert.Equal(20, h.script._world.playerGPS_target);
		Do("leave spot_2");
		Assert.Equal(0, h.script._player.spot_stats);
		// Leaving clears spot_stats but keeps the GPS target.
		Assert.Equal(20, h.script._world.playerGPS_target);
	}

	[Fact]
	public void time_away_is_saved_at_quit_and_read_at_start() {
		Open(1, "Last_playtime_GM", (Now() - 4000).ToString());
		// Saved 4000 seconds ago; the range allows for seconds passing during the test.
		Assert.InRange(h.script._world.Interval, 4000, 4002);
		Application.Quit();
		// Quit writes the current time back.
		Assert.InRange(long.Parse(SecurityPlayerPrefs.GetString("Last_playtime_GM", "0")), Now() - 2, Now());
	}

	[Fact]
	public void time_away_is_kept_within_bounds() {
		// A saved 0 gives 0, 200000 seconds away is capped at 100000, and a time in the future
		// gives 0.
		foreach(var (saved, interval) in new[] { ("0", 0L), ((Now() - 200000).ToString(), 100000L), ((Now() + 500).ToString(), 0L) }) {
			Open(1, "Last_playtime_GM", saved);
			Assert.Equal(interval, h.script._world.Interval);
		}
	}
}
