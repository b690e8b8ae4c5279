/*
 * Each frame drops destroyed planes from the shared plane_info.all list, then rebuilds enemy from
 * every plane whose plane_sys is not the main player.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class mark_sys : MonoBehaviour
{
	public GameObject[] enemy = new GameObject[0];
	public virtual void  Update (){
		plane_info.all.RemoveAll(p => !p);
		List<GameObject> buf_enemy = new List<GameObject>();
		foreach (plane_info p in plane_info.all)
			if (!(p.gameObject.GetComponent("plane_sys") as plane_sys).main_player)
				buf_enemy.Add(p.gameObject);
		enemy = buf_enemy.ToArray();
	}
}
