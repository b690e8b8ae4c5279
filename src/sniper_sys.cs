/*
 * Holds sniper damage and reload values; Start resets the reload to zero.
 */
using UnityEngine;

[System.Serializable]
public class sniper_sys : MonoBehaviour
{
	public int sniper_damage;
	public float sniper_reload_max;
	public float sniper_reload;
	public virtual void  Start (){
		sniper_reload = 0;
	}
}
