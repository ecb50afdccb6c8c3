/*
 * Holds the game's data tables as serialized arrays set in the Inspector. Other scripts read them
 * through h.script._all_stats. Battle reads enemy hp, level and gauge decrement, and the number
 * effects read per-level machine values. Each nested class is one row type for these arrays.
 */
using UnityEngine;
using UnityEngine.UI;

public class all_stats : MonoBehaviour {
	[SerializeField]
	public object_stats[] object_arr;
	public source_stats[] source_arr;
	public item_stats[] item_arr;
	public cart_stats[] cart_arr;
	/// <summary>
	/// Indexed by battle_script.enermy_num. Only the selected enemy's object is left active during
	/// a fight.
	/// </summary>
	public enermy[] enermy_arr;
	public vaccine[] vaccine_arr;	
	public machine_upgrade[] machine_upgrade_arr;
	/// <summary>
	/// Index 0 feeds the three-digit gold popup, and index 1 feeds the two-digit pill popup.
	/// </summary>
	public machine_group[] machine_arr;
	public machine_ui[] machine_ui_arr;
	public GameObject[] zombie_color_basic;
	public GameObject[] zombie_waiting_time;
	public zombie_group[] zombie_group_arr;
	public int[] cookie_price_arr;
	public GameObject zombie_speedup_btn;
	
	[System.Serializable]
	public class object_stats {
		public string name;
		public int grade;
		public float exp;
		public float max_hp;
		public int drop_num;
		public int[] drop_source;
	}
	[System.Serializable]	
	[SerializeField]
	public class source_stats {
		public int grade;
		public float weight;
		
		public Sprite sprite;
		public Sprite sprite_up;
		
		public int sell_price;
	}
	[System.Serializable]	
	[SerializeField]
	public class item_stats {
		public string name;
		public float weight;
		public Sprite sprite;
		public int buy_price;
		public float effect;
	}
	[System.Serializable]	
	[SerializeField]
	public class cart_stats {
		public string name;
		public int open_price;
		public int gold_price;
		public int get;
		public float weight;
		public GameObject get_icon;
	}
	[System.Serializable]	
	[SerializeField]
	public class enermy {
		public GameObject enermy_object;
		public int level;
		public int hp;
		public float exp;
		public float atk;
		public Sprite enermy_face;
		/// <summary>
		/// Subtracted from the punch gauge about every 0.033 seconds while the gauge is above zero.
		/// </summary>
		public float gage_decrement;
	}
	[System.Serializable]	
	[SerializeField]
	public class vaccine {
		public int drug;
		public int gold;
	}
	
	[System.Serializable]	
	[SerializeField]
	public class machine_ui {
		public Text level;
		
		public Text current_effect;
		public Text next_effect;
			
		public GameObject item0;
		public Image gage_item0; 
		public Text text_item0_now;
		
		public GameObject item1;
		public Image gage_item1; 
		public Text text_item1_now;
	}
	[System.Serializable]	
	[SerializeField]
	public class machine_upgrade {
		/// <summary>
		/// item0 and item1 pair with item0_max and item1_max as current and limit values.
		/// </summary>
		public int item0;
		public int item0_max;
		
		public int item1;
		public int item1_max;
	}
	[System.Serializable]	
	[SerializeField]
	public class zombie_stats {
		public int open;
		public GameObject image;
		public GameObject zombie_object;
		public string name;
		public Text text_name;
		public Sprite sprite;
		public GameObject alarm;
		
		
	}

	[System.Serializable]	
	[SerializeField]
	public class zombie_group {
		public zombie_stats[] zombie_group_arr;
	}
	[System.Serializable]	
	[SerializeField]
	public class machine_group {
		public string group_name;
		/// <summary>
		/// Indexed by world_stats.machine_level for the matching machine, so it needs one entry per
		/// reachable level.
		/// </summary>
		public int[] num;
		
		public int item0_now;
		public int item1_now;
	}
}
