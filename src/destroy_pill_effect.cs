/*
 * Pooled popup that shows machine 1's current level value as two digit sprites at the attack spot.
 * It is freed to the pool after 0.97 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class destroy_pill_effect : MonoBehaviour {
	public GameObject[] num;
    
    void OnEnable(){
		
		
		// The "00" format pads to two digits, for example 5 becomes "05". Only the first two
		// characters are drawn.
		string str = h.script._all_stats.machine_arr[1].num[h.script._world.machine_level[1]].ToString("00");
        char[] intCharArray = str.ToCharArray();
        
        num[0].GetComponent<SpriteRenderer>().sprite = h.script._world.num_image[int.Parse(intCharArray[0].ToString())];
        num[1].GetComponent<SpriteRenderer>().sprite = h.script._world.num_image[int.Parse(intCharArray[1].ToString())];
        
        Vector3 look_pos = h.script._player.atk_spot.transform.position;
        gameObject.transform.position = look_pos;
        
        Invoke("Destroy", 0.97f);
    }
    
    void Destroy(){
        h.script._objPool.Free(gameObject);
    }
    
    void OnDisable()
    {
        CancelInvoke();
    }
}
