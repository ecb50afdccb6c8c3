/*
 * Pooled popup that shows the current level value of machine 0 as three digit sprites at the
 * player's attack spot. It returns itself to the pool after 0.97 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class destroy_gold_effect : MonoBehaviour {
	public GameObject[] num;
    
    void OnEnable(){
		
		
		// The "000" format pads with zeros, for example 7 becomes "007" and shows digits 0, 0 and
		// 7.
		string str = h.script._all_stats.machine_arr[0].num[h.script._world.machine_level[0]].ToString("000");
        char[] intCharArray = str.ToCharArray();
        for (int i = 0; i < intCharArray.Length; i++)
        {
            num[i].GetComponent<SpriteRenderer>().sprite = h.script._world.num_image[int.Parse(intCharArray[i].ToString())];
        }
        
        Vector3 look_pos = h.script._player.atk_spot.transform.position;
        gameObject.transform.position = look_pos;
        
        Invoke("Destroy", 0.97f);
    }
    
    void Destroy(){
        h.script._objPool.Free(gameObject);
    }
    
    void OnDisable()
    {
        // Cancelling the pending Destroy stops an object that was freed early from being freed
        // again after it is reused.
        CancelInvoke();
    }
}
