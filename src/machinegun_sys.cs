/*
 * Holds a plane's machine-gun values and overheat state, which Start resets to zero and not
 * overheated.
 */
using UnityEngine;

[System.Serializable]
public class machinegun_sys : MonoBehaviour
{
	public int machinegun_damage;
	public float machinegun_overheat_max;
	public float machinegun_overheat_count;
	public bool machinegun_overheat;
	public GameObject[] weapon_fire;
	public virtual void  Start (){
		machinegun_overheat_count = 0;
		machinegun_overheat = false;
	}
}
