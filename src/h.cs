/*
 * GameScript gathers references to the game's main components and publishes itself in the static
 * h.script during Awake. Every script that goes through h.script needs this object present and
 * awake first, because h.script is null until then.
 */
using UnityEngine;
public class GameScript : MonoBehaviour
{
	public player _player;
	public world_stats _world;
	public all_stats _all_stats;
	public inven_stats _inven_stats;
	public player_stats _player_stats;
	public store_stats _store_stats;
	public quest_stats _quest;
	public battle_script _battle;
	public AD_script _AD;
	public ObjectPoolManager _objPool;
	public Tutorial_script _tuto;
	void Awake()
	{
		h.script = this;
	}

}
public class h : MonoBehaviour
{
	public static GameScript script=null;
}
