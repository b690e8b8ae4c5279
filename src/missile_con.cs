/*
 * A script component holding a missile reload value and its maximum.
 */
using UnityEngine;

[System.Serializable]
public class missile_con : MonoBehaviour
{
	public float missile_reload_max;
	public float missile_reload;
}
