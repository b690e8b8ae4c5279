/*
 * Holds shootgun damage and reload values; Start resets the reload to zero.
 */
using UnityEngine;

[System.Serializable]
public class shootgun_sys : MonoBehaviour
{
	public int shootgun_damage;
	public float shootgun_reload_max;
	public float shootgun_reload;
	public virtual void  Start (){
		shootgun_reload = 0;
	}
}
