using UnityEngine;

/// <summary>
/// One group of pre-made inactive objects per effect number; Alloc hands out a free one.
/// </summary>
public class ObjectPoolManager : MonoBehaviour {
	public pool[] pool_arr;
	
	[System.Serializable]
	public class pool {
		public GameObject[] object_arr;
	}
	
	/// <summary>
	/// Activates and returns a free object of group a, or null when all are in use.
	/// </summary>
	public GameObject Alloc(int a){
		foreach(GameObject obj in pool_arr[a].object_arr){
			if(!obj.activeSelf){
				obj.SetActive(true);
				return obj;
			}
		}
		return null;
	}
	public void Free(GameObject obj){
		obj.SetActive(false);
	}
}
