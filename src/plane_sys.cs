/*
 * Holds a plane's weapons, damages, speed and energy; each frame Update moves it forward unless
 * stop is set, and setup_main_player marks it as the player's plane.
 */
using UnityEngine;

[System.Serializable]
public class plane_sys : MonoBehaviour
{
	public bool stop;
	public bool main_player;
	public machinegun_sys machinegun_sys;
	public shootgun_sys shootgun_sys;
	public sniper_sys sniper_sys;
	public missile_con missile_con;
	public float machinegun_damage;
	public float shootgun_damage;
	public float sniper_damage;
	public float missile_damage;
	public int missile_count;
	public float plane_speed;
	public float plane_enegy;
	public float plane_enegy_max;
	public bool plane_out_enegy;
	public virtual void  Update (){
		if (!stop)
			transform.position = transform.position + transform.forward * plane_speed * Time.deltaTime;
	}

	public virtual void  setup_main_player (){
		main_player = true;
	}
}
