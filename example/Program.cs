// The start: does the host's part for the game's two scenes. It builds each scene's objects from the game's
// own classes with their fields wired, as a Unity scene load does (placeholder art: blank named Sprites and
// AudioClips), passes on the user's commands from standard input and advances the clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene from scratch: every object is made inactive, filled in, and switched on only
/// at the end, so no script's Awake or OnEnable runs before its fields are set.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Objects to switch on once the scene is built, in creation order; Load clears it first so
	/// objects of an earlier load are not switched on again.
	/// </summary>
	static List<GameObject> to_activate = new List<GameObject>();

	/// <summary>Builds scene n, objects inactive, wires them, then activates them as a scene load does.</summary>
	public static void Load(int n) {
		to_activate.Clear();
		// Any number other than 1 builds the title scene, so 0 and unknown numbers give the same
		// result.
		if(n == 1) {
			Build_play();
		} else {
			Build_title();
		}
		// Activation runs Awake and OnEnable of each script on these objects; Start waits for the
		// next Time.Advance.
		foreach(GameObject g in to_activate) g.SetActive(true);
	}

	/// <summary>Points SHARE_SERVER at the cross-promotion server stand-in, unless it is set.</summary>
	public static void Serve() {
		// An address already in SHARE_SERVER is kept and no server is started, so repeated calls
		// start at most one.
		if(Environment.GetEnvironmentVariable("SHARE_SERVER") == null) {
			// CrossServer answers code 0 with key ON, the answer on which the tests expect
			// share_control to keep its button shown.
			Environment.SetEnvironmentVariable("SHARE_SERVER", CrossServer.Start(0, "ON"));
		}
	}

	static void Build_title() {
		GameObject canvas = Canvas();
		intro_script intro = Make("intro", canvas, true, typeof(AudioSource)).AddComponent<intro_script>();
		intro.btn_next = Make("btn_next", canvas, false, typeof(Button));
		// Wire fills intro's other unset public object fields (btn_next is already set); the four
		// popups named here start hidden.
		Wire(intro, canvas, "pop_loading pop_lang_selet pop_other_games pop_intro");
		intro.sound_object.AddComponent<AudioSource>();
		// The three language buttons are marked active but sit under the hidden pop_lang_selet, so
		// they show only with it.
		intro.btn_lang = Many("btn_lang", 3, intro.pop_lang_selet, true, typeof(Image));
		intro.btn_sprite = Art<Sprite>("btn_lang", 2);
		// Twelve story pages, intro_0 to intro_11, each hidden until shown by the game.
		intro.intro = Many("intro", 12, intro.pop_intro, false);
		intro.sound_menu_intro = Art<AudioClip>("menu", 3);
		Wire(Make("share", canvas, true).AddComponent<share_control>(), canvas, "_androidGameProgressButton _iosGameProgressButton");
	}

	static void Build_play() {
		GameObject canvas = Canvas();
		// GameScript has no parent; Wire then makes one object per unset component field, named
		// without its leading underscore (_world becomes world), all under the canvas.
		GameScript game = Make("GameScript", null, true).AddComponent<GameScript>();
		Wire(game, canvas);
		world_stats world = game._world;
		world.gameObject.AddComponent<AudioSource>();
		Wire(world, canvas);
		// Only index 24 is filled, with the hidden battle_ui.
		world.ui_arr = new GameObject[25];
		GameObject battle_ui = world.ui_arr[24] = Make("battle_ui", canvas, false);
		world.sound_arr = Art<AudioClip>("sound", 18);
		world.num_image = Art<Sprite>("num", 10);
		world.machine_level = new int[] { 1, 2 };
		world.hp = world.max_hp = 100;

		player p = game._player;
		// The tag is how Command finds the player for touch and leave.
		p.gameObject.tag = "Player";
		p.gameObject.AddComponent<Animator>();
		p.gameObject.AddComponent<CircleCollider2D>();
		Wire(p, canvas);
		// The third move button is renamed btn_attack and carries chr_action, the target of the
		// press and release commands.
		p.btn_move = Many("btn_move", 3, canvas, true, typeof(Image));
		p.btn_move[2].name = "btn_attack";
		p.btn_move[2].AddComponent<chr_action>();
		// Six sprites, btn_move_0 to btn_move_5.
		p.btn_move_downimg = Art<Sprite>("btn_move", 6);

		all_stats stats = game._all_stats;
		GameObject[] enemies = Many("enemy", 2, battle_ui, false);
		stats.enermy_arr = new all_stats.enermy[] {
			new all_stats.enermy { enermy_object = enemies[0], level = 1, hp = 10, gage_decrement = 0.01f },
			new all_stats.enermy { enermy_object = enemies[1], level = 5, hp = 60, gage_decrement = 0.02f } };
		stats.machine_arr = new all_stats.machine_group[] {
			new all_stats.machine_group { group_name = "gold", num = new int[] { 5, 7, 120 } },
			new all_stats.machine_group { group_name = "pill", num = new int[] { 1, 3, 5 } } };
		stats.cookie_price_arr = new int[] { 10, 50, 100 };

		battle_script battle = game._battle;
		Wire(battle, battle_ui);
		battle.bttale_hp_bar = Get<Image>(Many("hp_bar", 2, battle_ui, true, typeof(Image)));
		battle.battle_hp_text = Get<Text>(Many("hp_text", 2, battle_ui, true, typeof(Text)));
		battle.battle_lv_text = Get<Text>(Many("lv_text", 2, battle_ui, true, typeof(Text)));

		// Pool groups by effect number: 0 gold digits, 1 pill digits, 2 field coin, 3, 5 and 6 plain effects.
		Type[][] kinds = {
			new[] { typeof(destroy_gold_effect) }, new[] { typeof(destroy_pill_effect) },
			new[] { typeof(Rigidbody2D), typeof(CircleCollider2D), typeof(Animator), typeof(effect_field_coin_script) },
			new[] { typeof(destroy_object) }, null, new[] { typeof(destroy_object) }, new[] { typeof(destroy_object) } };
		ObjectPoolManager pool = game._objPool;
		// Each kinds entry i gives three hidden objects effect{i}_0 to effect{i}_2 under the
		// pool's object, with that entry's components; the null entry leaves group 4 empty, so
		// Alloc(4) returns null.
		pool.pool_arr = kinds.Select((k, i) => new ObjectPoolManager.pool { object_arr = k == null ? new GameObject[0] : Many("effect" + i, 3, pool.gameObject, false, k) }).ToArray();
		// Gold effects get three digit renderers, pill effects two; marked active, they show
		// whenever their effect does.
		foreach(GameObject g in pool.pool_arr[0].object_arr) g.GetComponent<destroy_gold_effect>().num = Many(g.name + "_digit", 3, g, true, typeof(SpriteRenderer));
		foreach(GameObject g in pool.pool_arr[1].object_arr) g.GetComponent<destroy_pill_effect>().num = Many(g.name + "_digit", 2, g, true, typeof(SpriteRenderer));

		// spot_1 and spot_2, with GPS targets 10 and 20.
		for(int i = 1; i <= 2; i++) {
			spot_icon_script spot = Make("spot_" + i, canvas, true, typeof(CircleCollider2D)).AddComponent<spot_icon_script>();
			spot.spot_num = i;
			spot.GPS_target = i * 10;
		}
		text_bind bind = Make("gold_label", canvas, true, typeof(Text)).AddComponent<text_bind>();
		// gold_text is the Text that Wire made for world above, so that Wire call must come first.
		bind.bind_text = world.gold_text;
		bind.format = "{0:N0}";

		// ImageLacation's lists are private serialized fields, which a scene load fills.
		ImageLacation location = Make("image_location", canvas, true).AddComponent<ImageLacation>();
		// The names must match the private fields exactly, or Serialized throws.
		Serialized(location, "fanlist", Art<Sprite>("fan", 2));
		Serialized(location, "fanImagelist", Art<Sprite>("fan_image", 2));
		Serialized(location, "imageList", Get<Image>(Many("location_image", 2, location.gameObject, true, typeof(Image))));
		Serialized(location, "spriteList", Get<SpriteRenderer>(Many("location_sprite", 2, location.gameObject, true, typeof(SpriteRenderer))));
	}

	/// <summary>
	/// 720 by 1280 is what ROHelper.GetUIRootCanvasSize reports for anything under this canvas.
	/// </summary>
	static GameObject Canvas() {
		GameObject canvas = Make("canvas", null, true);
		((RectTransform)canvas.transform).sizeDelta = new Vector2(720, 1280);
		return canvas;
	}
	static GameObject Make(string name, GameObject parent, bool active, params Type[] types) {
		GameObject g = new GameObject(name, typeof(RectTransform));
		// Switched off before any other component is added, so AddComponent here runs no Awake or
		// OnEnable.
		g.SetActive(false);
		if(parent != null) g.transform.SetParent(parent.transform);
		foreach(Type t in types) g.AddComponent(t);
		// Objects left off this list stay hidden until game code shows them.
		if(active) to_activate.Add(g);
		return g;
	}
	static GameObject[] Many(string name, int count, GameObject parent, bool active, params Type[] types) {
		// Names get _0, _1 and so on: Many("enemy", 2, ...) gives enemy_0 and enemy_1.
		return Enumerable.Range(0, count).Select(i => Make(name + "_" + i, parent, active, types)).ToArray();
	}
	/// <summary>
	/// An object without a T gives null in its slot.
	/// </summary>
	static T[] Get<T>(GameObject[] objects) { return objects.Select(g => g.GetComponent<T>()).ToArray(); }
	static T[] Art<T>(string name, int count) where T : UnityEngine.Object, new() {
		// Blank assets whose names are what show prints and the sound lines name.
		return Enumerable.Range(0, count).Select(i => new T { name = name + "_" + i }).ToArray();
	}
	static void Serialized(object target, string field, object value) {
		// Private instance fields only; a wrong name makes GetField return null and SetValue
		// throw.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
	}
	/// <summary>Gives each unset GameObject, Transform or component field of c a new object named after the
	/// field, under parent; the fields named in inactive start inactive.</summary>
	static void Wire(Component c, GameObject parent, string inactive = "") {
		foreach(FieldInfo f in c.GetType().GetFields()) {
			// Fields already set are kept; arrays such as GameObject[] are neither GameObject nor
			// Component and are skipped.
			if(f.GetValue(c) != null || f.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(f.FieldType)) continue;
			// inactive is matched against the untrimmed field name; with the default empty string
			// no field matches, so all start active.
			GameObject g = Make(f.Name.TrimStart('_'), parent, !inactive.Split(' ').Contains(f.Name));
			// A Transform or RectTransform field reuses the object's own transform; other
			// component types are added, which on the inactive object runs no Awake yet.
			f.SetValue(c, f.FieldType == typeof(GameObject) ? g : g.GetComponent(f.FieldType) ?? g.AddComponent(f.FieldType));
		}
	}
}

public static class Program {
	public static void Main(string[] args) {
		Scenes.Serve();
		SceneManager.loader = Scenes.Load;
		// The first argument picks the scene, 0 (title) without one; a non-number throws before
		// the loop.
		SceneManager.LoadScene(args.Length > 0 ? int.Parse(args[0]) : 0);
		// Advance(0) passes no time: it only runs Start on the scripts the load made.
		UnityEngine.Time.Advance(0);
		string line;
		// Input ends at end of stream or at a line reading quit.
		while((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Command(line.Trim());
			} catch(TargetInvocationException e) {
				Console.WriteLine("error: " + e.InnerException.Message);
			} catch(Exception e) {
				Console.WriteLine("error: " + e.Message);
			}
			// Runs Start for any script the command created, such as a whole scene loaded by a
			// tap.
			UnityEngine.Time.Advance(0);
		}
		// Runs OnApplicationQuit on the active scripts, where world_stats has the leaving time
		// saved.
		Application.Quit();
	}

	/// <summary>Carries out one command of the README's list.</summary>
	public static void Command(string line) {
		// At most two parts: the verb, and the rest as one argument, so names with spaces stay
		// whole.
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1].Trim() : "";
		switch(words[0]) {
			case "tap": Tap(arg); return;
			case "exit": Exit(arg); return;
			case "show": Show(); return;
			// Invariant culture so 0.3 parses the same in every locale; a bad number throws and
			// Main prints it.
			case "wait": UnityEngine.Time.Advance(float.Parse(arg, CultureInfo.InvariantCulture)); return;
			case "": return;
		}
		// Target and player are looked up among active objects only.
		GameObject target = GameObject.Find(arg);
		GameObject player = UnityEngine.Object.FindObjectsOfType<GameObject>().FirstOrDefault(g => g.CompareTag("Player"));
		Collider2D player_collider = player == null ? null : player.GetComponent<Collider2D>();
		// A hidden or absent target is reported only for these four verbs; other verbs fall to
		// unknown command.
		if(target == null && "press release touch leave".Split(' ').Contains(words[0])) {
			Console.WriteLine("no active object named " + arg);
		} else if(words[0] == "press") {
			target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData());
		} else if(words[0] == "release") {
			target.GetComponent<IPointerUpHandler>()?.OnPointerUp(new PointerEventData());
		} else if(words[0] == "touch") {
			// Both enter messages go, so the target reacts whether its script handles collisions
			// or triggers; with no player both carry null.
			target.SendMessage("OnCollisionEnter2D", new Collision2D(player));
			target.SendMessage("OnTriggerEnter2D", player_collider);
		} else if(words[0] == "leave") {
			target.SendMessage("OnTriggerExit2D", player_collider);
		} else {
			Console.WriteLine("unknown command: " + line);
		}
	}

	// A button or animation event: the public method of that name on the scene's script that has it.
	static void Tap(string text) {
		string[] words = text.Split(' ', 2);
		// Scripts are tried in scene order, and only the first whose own class declares the method
		// is called.
		foreach(MonoBehaviour m in UnityEngine.Object.FindObjectsOfType<MonoBehaviour>()) {
			// Inherited methods such as Invoke don't count; with overloads, the first one found is
			// used.
			MethodInfo method = m.GetType().GetMethods().FirstOrDefault(x => x.Name == words[0] && x.DeclaringType == m.GetType());
			if(method == null) continue;
			ParameterInfo[] p = method.GetParameters();
			// The argument text is converted to the first parameter's type: tap btn_Language 2
			// passes the int 2; no argument passes an empty string, which fails for a number type.
			method.Invoke(m, p.Length == 0 ? null : new object[] { Convert.ChangeType(words.Length > 1 ? words[1] : "", p[0].ParameterType, CultureInfo.InvariantCulture) });
			return;
		}
		Console.WriteLine("no active script has a method " + words[0]);
	}

	// The animator leaves the state that carries this behaviour.
	static void Exit(string name) {
		// Found by full name, and only among the types of the assembly that holds GameScript.
		Type type = typeof(GameScript).Assembly.GetType(name);
		// Each exit uses a new instance with a null animator, so nothing carries from one exit to
		// the next.
		if(type == null || !type.IsSubclassOf(typeof(StateMachineBehaviour))) {
			Console.WriteLine("no state behaviour named " + name);
		} else {
			((StateMachineBehaviour)Activator.CreateInstance(type)).OnStateExit(null, new AnimatorStateInfo(), 0);
		}
	}

	// Each active object with its text, sprite and fill, and its scripts' number and flag fields.
	static void Show() {
		// One line per active object, in creation order.
		foreach(GameObject g in UnityEngine.Object.FindObjectsOfType<GameObject>()) {
			Text text = g.GetComponent<Text>();
			Image image = g.GetComponent<Image>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			// Only primitive script fields are listed, so strings, arrays and object fields are
			// left out.
			Console.WriteLine(g.name + (text == null ? "" : " text=\"" + text.text + "\"")
				+ (image == null ? "" : " sprite=" + image.sprite?.name + " fill=" + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture))
				+ (sprite == null ? "" : " sprite=" + sprite.sprite?.name)
				+ string.Concat(g.GetComponents<MonoBehaviour>().SelectMany(m => m.GetType().GetFields().Where(f => f.FieldType.IsPrimitive).Select(f => " " + f.Name + "=" + f.GetValue(m)))));
		}
	}
}
