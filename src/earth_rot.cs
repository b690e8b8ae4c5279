/*
 * Turns this object about its Y axis from horizontal mouse or touch drags, with easing so it keeps
 * spinning briefly after release. Update tracks the drag offset and a damping rate, and LateUpdate
 * turns them into yaw.
 */
using UnityEngine;
[System.Serializable]
public class earth_rot : MonoBehaviour
{
	public Vector2 move_org;
	public Vector2 move_dir;
	public float touch_range;
	public float rot_speed;
	public float speed_damp;
	public virtual void  Start (){
		move_org = Vector2.zero;
		move_dir = Vector2.zero;
		// Uses integer division of Screen.height: 1080 pixels gives a 180-pixel maximum offset per
		// axis.
		touch_range = Screen.height / 6;
	}
	
	public virtual void  Update (){
		if (Input.GetMouseButtonDown(0)){
			move_org = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			move_dir = Vector2.zero;
		}
		if (Input.GetMouseButton(0)){
			// The anchor creeps toward the pointer, so a pointer held still slowly loses its
			// offset and the spin winds down.
			move_org = Vector2.Lerp(move_org, new Vector2(Input.mousePosition.x, Input.mousePosition.y), Time.deltaTime * 0.5f);
			move_dir = new Vector2(Input.mousePosition.x, Input.mousePosition.y) - move_org;
			if (move_dir.x > touch_range){
				move_dir.x = touch_range;
			}
			else {
				if (move_dir.x < -touch_range){
					move_dir.x = -touch_range;
				}
			}
			if (move_dir.y > touch_range){
				move_dir.y = touch_range;
			}
			else {
				if (move_dir.y < -touch_range){
					move_dir.y = -touch_range;
				}
			}
			speed_damp = Mathf.Lerp(speed_damp, 2, Time.deltaTime * 3);
		}
		else {
			speed_damp = Mathf.Lerp(speed_damp, 0.5f, Time.deltaTime * 3);
		}
		if (Input.GetMouseButtonUp(0)){
			move_org = Vector2.zero;
			move_dir = Vector2.zero;
		}
	}
	
	public virtual void  LateUpdate (){
		// The target speed runs from -50 to 50 with the offset, so yaw changes by up to 100
		// degrees per second. After release move_dir is zero and speed_damp eases to 0.5, so
		// rot_speed decays slowly.
		rot_speed = Mathf.Lerp(rot_speed, move_dir.x / touch_range * 50, Time.deltaTime * speed_damp);
		var buf_angles  = transform.eulerAngles;
		buf_angles.y = buf_angles.y - rot_speed * Time.deltaTime * 2;
		transform.eulerAngles = buf_angles;
	}

	public void Main(){}
}
