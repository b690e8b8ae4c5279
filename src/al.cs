/*
 * Spawns planes: enemy waves spaced three seconds apart, an optional boss as the final spawn of
 * the last wave, an inert display plane, and the upgraded player plane. born_first_wave and
 * born_last_wave wait, then start born_enemy, which picks each enemy type from
 * loading.select_mission and parents every spawn to this object. islastwave is shared state. Start
 * clears it, born_last_wave sets it, and born_enemy reads it to decide the boss slot, so once set
 * it also applies to later waves.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class al : MonoBehaviour
{
	public GameObject[] enemy_all;
	public GameObject[] boss_all;
	public GameObject cur_plane;
	public GameObject[] player_all;
	public GameObject plane_org;
	public bool islastwave;
	public bianjie bianjie;
	public virtual void  Start (){
		islastwave = false;
	}
	
	public virtual void  Update (){
	}
	
	public virtual IEnumerator  born_first_wave ( int count_in  ){
		yield return new WaitForSeconds(1);
		StartCoroutine(born_enemy(count_in));
	}
	
	public virtual IEnumerator  born_last_wave ( int count_in  ){
		yield return new WaitForSeconds(2);
		islastwave = true;
		StartCoroutine(born_enemy(count_in));
	}
	
	public virtual IEnumerator  born_enemy ( int count_in  ){
		var mission  = loading.select_mission;
		for ( var i  =  0; i < count_in; i++)
		{
			var enemy_id  = 0  ;
			// Type by mission: below 2 it is always 0; 2 to 3 gives 0 to 2 and 4 to 5 gives 1 to
			// 3, because integer Random.Range excludes its max. From 6 on, a float window moves up
			// the array. Example: mission 10 with 8 prefabs gives 10/55.1*8 ≈ 1.45, a window of
			// about 2.45 to 4.45, truncated to 2, 3 or 4.
			if (mission < 2){
				enemy_id = 0;
			}
			else {
				if (mission < 4){
					enemy_id = Random.Range(0, 3);
				}
				else {
					if (mission < 6){
						enemy_id = Random.Range(1, 4);
					}
					else {
						enemy_id = (int)Random.Range(mission / 55.1f * enemy_all.Length + 1, mission / 55.1f * enemy_all.Length + 3);
					}
				}
			}
			// Mission 50 with 8 prefabs gives about 8.3 to 10.3, so the clamp pins the type to the
			// last prefab, 7.
			enemy_id = Mathf.Clamp(enemy_id, 0, enemy_all.Length - 1);
			GameObject buf_enemy = null;
			// On the last spawn of the last wave with bosstype above 0, the prefab comes from
			// boss_all indexed by loading.select_stage, so select_stage must be a valid index
			// there.
			if (islastwave && loading.bosstype > 0 && i == count_in - 1){
				enemy_id = loading.select_stage;
				buf_enemy = Instantiate(boss_all[enemy_id], new Vector3(Random.Range(-120, +120), Random.value * 40 + 140, Random.Range(-200, 100)), transform.rotation) as GameObject;
			}
			else {
				buf_enemy = Instantiate(enemy_all[enemy_id], new Vector3(Random.Range(-120, +120), Random.value * 40 + 140, Random.Range(-200, 100)), transform.rotation) as GameObject;
			}
			buf_enemy.transform.parent = transform;
			plane_info buf_info = null;
			buf_info = buf_enemy.GetComponent("plane_info") as plane_info;
			// The final spawn of the last wave is scaled. bosstype 1 multiplies max_hp by 1.8 and
			// size by 1.2 (100 HP becomes 180), bosstype 2 uses 2.5 and 1.4, and any other value
			// leaves it unchanged.
			if (i == count_in - 1 && islastwave){
				if (loading.bosstype == 1){
					buf_info.max_hp = (int)(buf_info.max_hp * 1.8f);
					buf_enemy.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
				}
				else {
					if (loading.bosstype == 2){
						buf_info.max_hp = (int)(buf_info.max_hp * 2.5f);
						buf_enemy.transform.localScale = new Vector3(1.4f, 1.4f, 1.4f);
					}
					else {
						buf_info.max_hp = buf_info.max_hp * 1;
					}
				}
			}
			else {
				buf_info.max_hp = buf_info.max_hp * 1;
			}
			yield return new WaitForSeconds(3);
		}
	}
	
	public virtual plane_sys  born_plane ( int id_in  ){
		// Replaces any earlier display plane, then freezes the new one: plane_sys is stopped, AI
		// is off, audio is muted, trails are off, and it is parented under plane_org with that
		// object's rotation.
		if (cur_plane){
			Destroy(cur_plane);
		}
		cur_plane = Instantiate(player_all [id_in], new Vector3(0, 1, 0), transform.rotation)  as GameObject;
		cur_plane.transform.localScale = new Vector3(2, 2, 2);
		plane_sys buf_plane = null;
		buf_plane = cur_plane.GetComponent("plane_sys") as plane_sys;
		buf_plane.stop = true;

		ai_sys aiScript = null;  
		aiScript = (ai_sys) cur_plane.GetComponent("ai_sys");
		aiScript.enabled = false;
		
		// Weapon systems are started by hand and given integer copies of the plane's damage.
		// machinegun_sys is used unchecked, so the prefab needs one, while the shotgun and sniper
		// systems are optional.
		buf_plane.machinegun_sys.Start();
		buf_plane.machinegun_sys.machinegun_damage = (int)buf_plane.machinegun_damage;
		if (buf_plane.shootgun_sys){
			buf_plane.shootgun_sys.Start();
			buf_plane.shootgun_sys.shootgun_damage = (int)buf_plane.shootgun_damage;
		}
		if (buf_plane.sniper_sys){
			buf_plane.sniper_sys.Start();
			buf_plane.sniper_sys.sniper_damage = (int)buf_plane.sniper_damage;
		}
		AudioSource[] buf_as = null;
		buf_as = cur_plane.GetComponentsInChildren<AudioSource>();
		
		for ( int i  =  0; i < buf_as.Length; i++)
		{
			AudioSource as_buf  = buf_as[i]  ;
			as_buf.volume = 0;
		}
		cur_plane.transform.rotation = plane_org.transform.rotation;
		cur_plane.transform.parent = plane_org.transform;
		TrailRenderer[] buf_tr  = null;
		buf_tr = cur_plane.GetComponentsInChildren<TrailRenderer>();
		
		for ( int i  =  0; i < buf_tr.Length; i++)
		{
			TrailRenderer t  = buf_tr[i]  ;
			t.enabled = false;
		}
		return buf_plane;
	}
	
	public virtual GameObject  born_player (  ){
		GameObject buf_p = null;
		buf_p = Instantiate(player_all [loading.plane_id], new Vector3(0, 140, -100), transform.rotation)  as GameObject;
		plane_info buf_info = null;
		buf_info = buf_p.GetComponent("plane_info") as plane_info;
		plane_sys buf_plane = null;
		buf_plane = buf_p.GetComponent("plane_sys") as plane_sys;
		// Each saved upgrade level adds 2.5% to a weapon's damage or to max_hp, 1.8% to speed and
		// 1.5% to energy. For plane 3 with lv3mg = 4, machine gun damage is multiplied by 1.1.
		// Unset keys read as 0 and leave values unchanged.
		buf_plane.machinegun_damage = buf_plane.machinegun_damage * (1 + 0.025f * PlayerPrefs.GetInt("lv" + loading.plane_id + "mg"));
		buf_plane.shootgun_damage = buf_plane.shootgun_damage * (1 + 0.025f * PlayerPrefs.GetInt("lv" + loading.plane_id + "sg"));
		buf_plane.sniper_damage = buf_plane.sniper_damage * (1 + 0.025f * PlayerPrefs.GetInt("lv" + loading.plane_id + "sn"));
		buf_plane.missile_damage = buf_plane.missile_damage * (1 + 0.025f * PlayerPrefs.GetInt("lv" + loading.plane_id + "missile"));
		buf_info.max_hp = (int)(buf_info.max_hp * (1 + 0.025f * PlayerPrefs.GetInt("lv" + loading.plane_id + "armor")));
		buf_plane.plane_speed = buf_plane.plane_speed * (1 + 0.018f * PlayerPrefs.GetInt("lv" + loading.plane_id + "speed"));
		buf_plane.plane_enegy_max = buf_plane.plane_enegy_max * (1 + 0.015f * PlayerPrefs.GetInt("lv" + loading.plane_id + "energy"));
		// Runs after all scaling, so it sees the upgraded values.
		buf_plane.setup_main_player();
		ai_sys ai  = null;
		ai = buf_p.GetComponent("ai_sys") as ai_sys;
		ai.enabled = false;

		if (bianjie)
						bianjie.player = buf_p;
		return buf_p;
	}

	public void Main(){}
	
}
