/*
 * Keeps 20 direction markers, cloned from buf0 in Start under buf0's parent and at its scale. Each
 * frame, every marker is aimed at the enemy with the same index in mark_sys.enemy. Slots with no
 * enemy or a destroyed one, and enemies lying nearly straight ahead or behind, are parked at local
 * (0,700,0).
 */
using UnityEngine;
[System.Serializable]
public class dir_mark : MonoBehaviour
{
	public mark_sys mark_sys;
	public GameObject buf0;
	public GameObject[] dir_mark_all;
	public float dot_value;
	public virtual void  Start (){
		dir_mark_all = new GameObject[20];
		int i  = 0  ;
		while ( i < dir_mark_all.Length) {
			dir_mark_all[i] = Instantiate(buf0, buf0.transform.position, buf0.transform.rotation) as GameObject;
			dir_mark_all[i].transform.parent = buf0.transform.parent;
			dir_mark_all[i].transform.localScale = buf0.transform.localScale;
			i+=1;
		}
	}
	
	public virtual void  Update (){
		int ii  = 0  ;
		while ( ii < dir_mark_all.Length) {
			if (ii < mark_sys.enemy.Length){
				if (mark_sys.enemy [ii]){
					// Aims from a point 3 units ahead of mark_sys, not from its centre.
					dir_mark_all[ii].transform.forward = (mark_sys.enemy[ii].transform.position - (mark_sys.transform.position + mark_sys.transform.forward * 3)).normalized;
					dot_value = Vector3.Dot(dir_mark_all[ii].transform.forward, transform.forward);
					// A dot beyond ±0.98 means the direction lies within about 11.5 degrees of
					// this object's forward axis or its reverse. Only other directions show the
					// marker, at local (0,0,2).
					if (dot_value <= 0.98 && dot_value >= -0.98){
						dir_mark_all[ii].transform.localPosition = Vector3.zero;
						var buf_at  = dir_mark_all[ii].transform.localPosition;
						buf_at.z = 2;
						dir_mark_all[ii].transform.localPosition = buf_at;
					}
					else {
						dir_mark_all[ii].transform.localPosition = new Vector3(0, 700, 0);
					}
				}
				else {
					dir_mark_all[ii].transform.localPosition = new Vector3(0, 700, 0);
				}
			}
			else {
				dir_mark_all[ii].transform.localPosition = new Vector3(0, 700, 0);
			}
			ii+=1;
		}
	}

	public void Main(){}
}
