/*
 * Tracks which spot the player stands on. Entering a spot's trigger copies its spot_num to the
 * player and its GPS_target to the world.
 */
using UnityEngine;

public class spot_icon_script : MonoBehaviour
{
    public int spot_num;
    public int GPS_target;
    
    void OnTriggerEnter2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            h.script._player.spot_stats = spot_num;
            h.script._world.playerGPS_target = GPS_target;
        }
    }
    void OnTriggerExit2D(Collider2D col)
    {
        if (col.gameObject.CompareTag("Player"))
        {
            // Only spot_stats is reset; playerGPS_target keeps the last spot's value.
            h.script._player.spot_stats = 0;  
        }
    }
}
