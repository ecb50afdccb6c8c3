/*
 * Serializable slot records for the inventory and pocket arrays, each pairing its UI objects with
 * integer state, item and count values.
 */
using UnityEngine;
using UnityEngine.UI;

public class inven_stats : MonoBehaviour {
	[SerializeField]
	public inven[] inven_arr;
	public pocket[] pocket_arr;
	[System.Serializable]	
	public class inven {
		public GameObject inven_object;
		public GameObject inven_num_object;
		public Text inven_num_text;
		
		public int stats;
		public int item;
		public int item_num;
	}
	[System.Serializable]	
	[SerializeField]
	public class pocket {
		public GameObject pocket_object;
		public int stats;
		public int item;
	}
}
