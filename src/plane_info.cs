/*
 * Start sets hp to max_hp and joins the shared all list; get_damage, ignoring planes already at
 * zero, counts a death once into ingame_ui's static fields and destroys the plane.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class plane_info : MonoBehaviour
{
	[System.NonSerialized] public static List<plane_info> all = new List<plane_info>();
	public int max_hp;
	public int hp;
	public virtual void  Start (){
		hp = max_hp;
		all.Add(this);
	}

	public virtual void  get_damage ( int damage  ){
		if (hp <= 0)
			return;
		hp -= damage;
		if (hp <= 0){
			plane_sys buf_plane = gameObject.GetComponent("plane_sys") as plane_sys;
			if (buf_plane.main_player)
				ingame_ui.player_dead = true;
			else
				ingame_ui.enemy_killed++;
			Destroy(gameObject);
		}
	}
}
