/*
 * Holds global settings and the last-play time in one lazily created instance, and turns the gap
 * between sessions into the world's Interval. Check_lasttime_GM saves the current time as seconds
 * since a fixed epoch. Check_time_GM later reads that value back and stores the elapsed seconds in
 * h.script._world.Interval.
 */
using System;
using UnityEngine;

public class singletone {
	private singletone() {

	}

	private static singletone instance = null;				// 자기자신의 인스턴스를 담기위해..
	public static singletone Instance {
		get {												// get 함수로 인스턴스를 생성 및 리턴
			if (instance == null) {
				instance = new singletone ();
			}
			return instance;
		}
	}

	public int lang_num;
	public int first_time;
	public int ending_complete;
	public int BGM_onoff;
	public int effect_sound_onoff;
	public int BGM_num;
	public int On_tutorial;
	public long Lastplaytime;

	public void Check_lasttime_GM() {
		TimeSpan span = DateTime.Now - new DateTime (2017, 1, 1, 0, 0, 0);
		Lastplaytime = (int)span.TotalSeconds;
		SecurityPlayerPrefs.SetString ("Last_playtime_GM", Lastplaytime.ToString());
		SecurityPlayerPrefs.Save ();
	}

	public void Check_time_GM() {
		TimeSpan span = DateTime.Now - new DateTime (2017, 1, 1, 0, 0, 0);
		long newtime = (int)span.TotalSeconds;

		Lastplaytime = long.Parse(SecurityPlayerPrefs.GetString ("Last_playtime_GM", "0"));
		// A stored 0 means nothing was saved yet, so no time is counted.
		if (Lastplaytime.Equals (0L)) {
			h.script._world.Interval = 0;
		} else {
			h.script._world.Interval= newtime -Lastplaytime;
			// Example: saved 500 and now 200500 gives 200000, which is capped to 100000; a clock
			// set back gives a negative gap, which becomes 0.
			if (h.script._world.Interval>100000) {
				h.script._world.Interval = 100000;
			}
			if (h.script._world.Interval < 0) {
				h.script._world.Interval = 0;
			}
		}
	}
}
