/*
 * Pooled coin that pops out from the attack spot with a random impulse. It adds 2 gold on its
 * first collision with a Player-tagged object and returns to the pool 3.5 to 4.5 seconds after
 * enabling. Enabling resets its collider and constraints, so reused coins behave the same.
 */
using UnityEngine;

public class effect_field_coin_script : MonoBehaviour {
	private Rigidbody2D object_coin;
    private GameObject parents_object;
    private Animator anim_get;
    private CircleCollider2D object_coin_col;
	void OnEnable(){
        
        object_coin = gameObject.GetComponent<Rigidbody2D>();
        object_coin_col = gameObject.GetComponent<CircleCollider2D>();
		
		object_coin_col.isTrigger = false;
		
		anim_get = gameObject.GetComponent<Animator>();
        Vector3 look_pos = h.script._player.atk_spot.transform.position;
        
        gameObject.transform.position = look_pos;
        object_coin.constraints = RigidbodyConstraints2D.None;
        // This assignment replaces the previous one, leaving only rotation frozen.
        object_coin.constraints = RigidbodyConstraints2D.FreezeRotation;
        // Example: x = 0.5 and scale = 6 give a force of (3, 12).
        object_coin.AddForce(new Vector2(Random.Range(-0.75f, 0.75f), 2)*Random.Range(4.5f, 9.5f));
        
        Invoke("Destroy", Random.Range(3.5f, 4.5f));
    }
    
    void OnCollisionEnter2D(Collision2D col){
        if(col.gameObject.tag == "Player"){
            // Once the collider is a trigger, no more collision callbacks fire, so each coin pays
            // out only once.
            object_coin_col.isTrigger = true;
            object_coin.constraints = RigidbodyConstraints2D.FreezePosition;
            
            h.script._world.sound_play(17);
            
            anim_get.SetTrigger("get");
            
            h.script._world.gold += 2;
            
            h.script._world.check_moneyData();
        }
    }
    void Destroy(){
        h.script._objPool.Free(gameObject);
    }
    
    void OnDisable()
    {
        CancelInvoke();
    }
}
