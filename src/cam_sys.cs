/*
 * Once findplayer has waited its seconds and set follow, LateUpdate keeps the camera turned as the
 * player and ten units behind it along the player's forward.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class cam_sys : MonoBehaviour
{
	public GameObject player;
	public plane_sys plane_sys;
	public ai_sys ai_sys;
	public GUILayer guilayer;
	public bool follow;
	public virtual IEnumerator  findplayer ( float wait  ){
		yield return new WaitForSeconds(wait);
		follow = true;
	}

	public virtual void  LateUpdate (){
		if (follow && player){
			transform.rotation = player.transform.rotation;
			transform.position = player.transform.position - transform.forward * 10;
		}
	}
}
