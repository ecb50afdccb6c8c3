/*
 * Pooled effect placed at the player's attack spot on enable, then freed back to the pool after
 * 0.97 seconds.
 */
using UnityEngine;

public class destroy_object : MonoBehaviour {
    
    void OnEnable(){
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
