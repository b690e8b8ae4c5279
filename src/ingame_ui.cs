/*
 * Runs one battle's in-game interface. Start sizes the enemy count from the static selections in
 * loading, spawns the player and the first wave, and hands the player to the camera. Update then
 * shows kills against the total, starts the last wave, decides win or loss from the shared static
 * counters, and scales the weapon and energy bars every frame. battle_end runs once and starts
 * show_score, which pays out money, plays the result reveal, may show an interstitial and returns
 * to the main menu through the loading scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class ingame_ui : UnityEngine.MonoBehaviour
{
	public UnityEngine.GameObject music;
	/// <summary>
	/// When true, Start spawns nothing and skips the ad check, and Update never spawns waves or
	/// ends the battle, so only the HUD bars change.
	/// </summary>
	public bool help;
	public UnityEngine.AudioClip ui_sound;
	public UnityEngine.AudioClip win_sound;
	public UnityEngine.AudioClip lose_sound;
	public UILabel mission_com_uilabel;
	public UnityEngine.GameObject killed;
	public UILabel killed_uilabel;
	public UnityEngine.GameObject reward;
	public UnityEngine.GameObject coin;
	public UILabel reward_uilabel;
	public UnityEngine.GameObject finalbar;
	public UnityEngine.GameObject statebar;
	/// <summary>
	/// Set by battle_end so the end sequence starts once, even though Update keeps seeing the win
	/// or loss condition on later frames.
	/// </summary>
	public bool battleend;
	public bool lastwave;
	public al born_enemy;
	/// <summary>
	/// Kills needed to win; first_wave of them spawn at start and the remainder in the last wave.
	/// </summary>
	public int total_enemy;
	public int first_wave;
	/// <summary>
	/// Static, so these outlive the scene; Start resets both at the end of each battle setup.
	/// </summary>
	[NonSerialized] public static int enemy_killed;
	[NonSerialized] public static bool player_dead;
	public UnityEngine.GameObject machinegun_bar;
	public UnityEngine.GameObject machinegun_no;
	public UnityEngine.GameObject shootgun_bar;
	public UnityEngine.GameObject shootgun_no;
	public UnityEngine.GameObject sniper_bar;
	public UnityEngine.GameObject sniper_no;
	public UnityEngine.GameObject missile_bar;
	public UnityEngine.GameObject missile_no;
	public UnityEngine.GameObject energy_bar;
	public UnityEngine.GameObject energy_no;
	public UILabel mission_uilabel;
	public cam_sys cam_sys;
	public UnityEngine.GameObject player;
	public UnityEngine.Transform grounp0;
	public virtual void Start()
	{
		if (!loading.showad && !this.help) this.checkad();
		// Worked values: mission 0 gives 2; mission 4 gives 3 + 2.1 = 5.1, truncated to 5; mission
		// 10 gives 6 + 1.12, so 7.
		if (loading.select_mission < 6)
		{
			if (loading.select_mission == 0) total_enemy = 2;
			else total_enemy = (int)((3 + (loading.select_mission / 1.9f)));
		}
		else total_enemy = (int)((6 + (loading.select_mission / 8.9f)));
		// Boss battles add 2 + 0.4 per stage before truncation, e.g. 5 enemies at stage 2 become
		// (int)7.8 = 7.
		if (loading.bosstype > 0) total_enemy = (int)((total_enemy + (2 + (loading.select_stage * 0.4f))));
		// Truncated, e.g. 7 enemies give a first wave of 2, and 2 enemies give 0, so Update starts
		// the last wave on the first frame.
		first_wave = ((int)((total_enemy * 0.35f)));
		if (!this.help)
		{
			player = this.born_enemy.born_player();
			player.transform.parent = grounp0;
			this.StartCoroutine(this.cam_sys.findplayer(0));
			this.cam_sys.player = player;
			this.cam_sys.plane_sys = ((plane_sys)player.GetComponent("plane_sys"));
			this.cam_sys.ai_sys = ((ai_sys)player.GetComponent("ai_sys"));
			// An ace fight is a single enemy; first_wave keeps its computed value, so Update marks
			// lastwave once kills reach it without spawning more.
			if (!loading.acefight) this.StartCoroutine(this.born_enemy.born_first_wave(first_wave));
			else
			{
				total_enemy = 1;
				this.StartCoroutine(this.born_enemy.born_first_wave(1));
			}
		}
		// These resets run after the spawn coroutines start, and they clear any kill count or
		// death left in the statics by the previous battle.
		lastwave = false;
		battleend = false;
		player_dead = false;
		enemy_killed = 0;
		// Requests the interstitial at battle start so it has time to load before show_ad_inter
		// checks readiness.
		this.ad_setup();
	}
	public virtual void battle_end(bool win)
	{
		if (!battleend)
		{
			music.SetActive(false);
			battleend = true;
			this.StartCoroutine(this.show_score(win));
		}
	}
	public virtual IEnumerator show_score(bool win)
	{
		this.cam_sys.guilayer.enabled = false;
		killed.SetActive(false);
		killed_uilabel.text = string.Empty;
		reward.SetActive(false);
		reward_uilabel.text = string.Empty;
		coin.SetActive(false);
		int reward_count;
		reward_count = default(int);
		if (win)
		{
			mission_com_uilabel.text = "MISSION COMPLETE!";
			UnityEngine.AudioSource.PlayClipAtPoint(win_sound, (new UnityEngine.Vector3(0, 0, 0)));
			// A first clear raises the saved "mission" by one and pays by boss type: 3000 per
			// stage level for type 1, 5000 for type 2, otherwise 600 plus 50 per saved mission
			// after the increment (saved 3 becomes 4, paying 800). Replays pay 50 + 100 per stage.
			if (loading.select_mission >= UnityEngine.PlayerPrefs.GetInt("mission"))
			{
				UnityEngine.PlayerPrefs.SetInt("mission", (UnityEngine.PlayerPrefs.GetInt("mission") + 1));
				if (loading.bosstype == 1) reward_count = 3000 + (loading.select_stage * 3000);
				else if (loading.bosstype == 2) reward_count = 5000 + (loading.select_stage * 5000);
				else reward_count = 600 + (UnityEngine.PlayerPrefs.GetInt("mission") * 50);
			}
			else reward_count = 50 + (loading.select_stage * 100);
		}
		else
		{
			mission_com_uilabel.text = "MISSION FAILED!";
			UnityEngine.AudioSource.PlayClipAtPoint(lose_sound, (new UnityEngine.Vector3(0, 0, 0)));
			// A loss pays 9 per kill, e.g. 4 kills give 36.
			reward_count = enemy_killed * 9;
		}
		// Money is stored before the reveal starts, so leaving the scene during the animation
		// still keeps the reward.
		UnityEngine.PlayerPrefs.SetInt("money", (UnityEngine.PlayerPrefs.GetInt("money") + reward_count));
		statebar.SetActive(false);
		// Each of the next reveal steps shows one part of the result bar with a click sound, 0.3
		// seconds apart.
		yield return new UnityEngine.WaitForSeconds(2);
		finalbar.SetActive(true);
		UnityEngine.AudioSource.PlayClipAtPoint(ui_sound, (new UnityEngine.Vector3(0, 0, 0)));
		yield return new UnityEngine.WaitForSeconds(0.3f);
		killed.SetActive(true);
		UnityEngine.AudioSource.PlayClipAtPoint(ui_sound, (new UnityEngine.Vector3(0, 0, 0)));
		yield return new UnityEngine.WaitForSeconds(0.3f);
		killed_uilabel.text = enemy_killed.ToString();
		UnityEngine.AudioSource.PlayClipAtPoint(ui_sound, (new UnityEngine.Vector3(0, 0, 0)));
		yield return new UnityEngine.WaitForSeconds(0.3f);
		reward.SetActive(true);
		UnityEngine.AudioSource.PlayClipAtPoint(ui_sound, (new UnityEngine.Vector3(0, 0, 0)));
		yield return new UnityEngine.WaitForSeconds(0.3f);
		coin.SetActive(true);
		UnityEngine.AudioSource.PlayClipAtPoint(ui_sound, (new UnityEngine.Vector3(0, 0, 0)));
		yield return new UnityEngine.WaitForSeconds(0.3f);
		reward_uilabel.text = reward_count.ToString();
		UnityEngine.AudioSource.PlayClipAtPoint(ui_sound, (new UnityEngine.Vector3(0, 0, 0)));
		yield return new UnityEngine.WaitForSeconds(2.5f);
		finalbar.SetActive(false);
		yield return new UnityEngine.WaitForSeconds(2);
		// Only after about 8.5 seconds of reveal and waiting does the interstitial show and the
		// loading scene take the player back to mainbar.
		this.show_ad_inter();
		loading.levelname = "mainbar";
		UnityEngine.Application.LoadLevel("loading");
	}
	public virtual void Update()
	{
		mission_uilabel.text = enemy_killed.ToString() + (" / " + total_enemy.ToString());
		if (this.cam_sys.plane_sys)
		{
			float machinegun_bar_scale;
			UnityEngine.Vector3 machinegun_scale;
			float energy_bar_scale;
			UnityEngine.Vector3 energy_scale;

			if (!help)
			{
				// Fires once, when kills first equal the first wave size; the last wave spawns the
				// rest, e.g. 7 − 2 = 5.
				if ((enemy_killed == first_wave) && !lastwave)
				{
					if (!loading.acefight)
					{
						this.StartCoroutine(this.born_enemy.born_last_wave(total_enemy - first_wave));
						lastwave = true;
					}
					else lastwave = true;
				}
				// The win check runs first, so if the last kill and the player's death land in the
				// same frame, the battle counts as a win.
				if ((enemy_killed >= total_enemy) && !battleend) this.battle_end(true);
				if (player_dead && !battleend) this.battle_end(false);
			}
			// Bars show what remains as a fraction of the maximum, e.g. overheat 25 of 100 gives
			// 0.75, while a count of 0 gives a full bar.
			machinegun_bar_scale = (this.cam_sys.plane_sys.machinegun_sys.machinegun_overheat_max - this.cam_sys.plane_sys.machinegun_sys.machinegun_overheat_count) / this.cam_sys.plane_sys.machinegun_sys.machinegun_overheat_max;
			machinegun_scale = machinegun_bar.transform.localScale;
			machinegun_scale.x = machinegun_bar_scale;
			machinegun_bar.transform.localScale = machinegun_scale;
			energy_bar_scale = (this.cam_sys.plane_sys.plane_enegy_max - this.cam_sys.plane_sys.plane_enegy) / this.cam_sys.plane_sys.plane_enegy_max;
			energy_scale = energy_bar.transform.localScale;
			energy_scale.x = energy_bar_scale;
			energy_bar.transform.localScale = energy_scale;
			// activeSelf is checked first so SetActive is only called when the marker actually
			// changes state.
			if (this.cam_sys.plane_sys.machinegun_sys.machinegun_overheat)
			{
				if (!machinegun_no.activeSelf) machinegun_no.SetActive(true);
			}
			else if (machinegun_no.activeSelf) machinegun_no.SetActive(false);
			// With no sniper fitted, the bar is collapsed to zero width and the unavailable marker
			// is shown; the shotgun and missile blocks follow the same pattern.
			if (this.cam_sys.plane_sys.sniper_sys)
			{
				float sniper_bar_scale;
				UnityEngine.Vector3 sniper_scale;
				sniper_bar_scale = (this.cam_sys.plane_sys.sniper_sys.sniper_reload_max - this.cam_sys.plane_sys.sniper_sys.sniper_reload) / this.cam_sys.plane_sys.sniper_sys.sniper_reload_max;
				sniper_scale = sniper_bar.transform.localScale;
				sniper_scale.x = sniper_bar_scale;
				sniper_bar.transform.localScale = sniper_scale;
				if (this.cam_sys.plane_sys.sniper_sys.sniper_reload > 0)
				{
					if (!sniper_no.activeSelf) sniper_no.SetActive(true);
				}
				else if (sniper_no.activeSelf) sniper_no.SetActive(false);
			}
			else
			{
				if (sniper_bar.transform.localScale.x != 0)
				{
					UnityEngine.Vector3 sniper_scale;
					sniper_scale = sniper_bar.transform.localScale;
					sniper_scale.x = 0;
					sniper_bar.transform.localScale = sniper_scale;
				}
				if (!sniper_no.activeSelf) sniper_no.SetActive(true);
			}
			if (this.cam_sys.plane_sys.shootgun_sys)
			{
				float shootgun_bar_scale;
				UnityEngine.Vector3 shootgun_scale;
				shootgun_bar_scale = (this.cam_sys.plane_sys.shootgun_sys.shootgun_reload_max - this.cam_sys.plane_sys.shootgun_sys.shootgun_reload) / this.cam_sys.plane_sys.shootgun_sys.shootgun_reload_max;
				shootgun_scale = shootgun_bar.transform.localScale;
				shootgun_scale.x = shootgun_bar_scale;
				shootgun_bar.transform.localScale = shootgun_scale;
				if (this.cam_sys.plane_sys.shootgun_sys.shootgun_reload > 0)
				{
					if (!shootgun_no.activeSelf) shootgun_no.SetActive(true);
				}
				else if (shootgun_no.activeSelf) shootgun_no.SetActive(false);
			}
			else
			{
				if (shootgun_bar.transform.localScale.x != 0)
				{
					UnityEngine.Vector3 shootgun_scale;
					shootgun_scale = shootgun_bar.transform.localScale;
					shootgun_scale.x = 0;
					shootgun_bar.transform.localScale = shootgun_scale;
				}
				if (!shootgun_no.activeSelf) shootgun_no.SetActive(true);
			}
			if (this.cam_sys.plane_sys.missile_con)
			{
				float missile_bar_scale;
				UnityEngine.Vector3 missile_scale;
				missile_bar_scale = (this.cam_sys.plane_sys.missile_con.missile_reload_max - this.cam_sys.plane_sys.missile_con.missile_reload) / this.cam_sys.plane_sys.missile_con.missile_reload_max;
				missile_scale = missile_bar.transform.localScale;
				missile_scale.x = missile_bar_scale;
				missile_bar.transform.localScale = missile_scale;
				if (this.cam_sys.plane_sys.missile_con.missile_reload > 0)
				{
					if (!missile_no.activeSelf) missile_no.SetActive(true);
				}
				else if (missile_no.activeSelf) missile_no.SetActive(false);
			}
			else
			{
				if (missile_bar.transform.localScale.x != 0)
				{
					UnityEngine.Vector3 missile_scale;
					missile_scale = missile_bar.transform.localScale;
					missile_scale.x = 0;
					missile_bar.transform.localScale = missile_scale;
				}
				if (!missile_no.activeSelf) missile_no.SetActive(true);
			}
			// The energy marker follows the plane's out-of-energy flag.
			if (this.cam_sys.plane_sys.plane_out_enegy)
			{
				if (!energy_no.activeSelf) energy_no.SetActive(true);
			}
			else if (energy_no.activeSelf) energy_no.SetActive(false);
		}
	}
	/// <summary>
	/// Goes through the loading scene, which reads levelname after its delay.
	/// </summary>
	public virtual void ui_quit()
	{
		loading.levelname = "mainbar";
		UnityEngine.Application.LoadLevel("loading");
	}
	public virtual void checkad()
	{
		// Once the clock is more than a second past the fixed moment, parsed with the invariant
		// culture, ads are enabled and stored as "ad" = 1; after that the stored value alone
		// decides showad.
		if (!loading.showad)
		{
			System.TimeSpan time;
			time = default(System.TimeSpan);
			time = (System.DateTime.Now - System.DateTime.Parse("10/27/2016 1:00:00 AM", System.Globalization.CultureInfo.InvariantCulture));
			if (time.TotalSeconds > 1)
			{
				loading.showad = true;
				UnityEngine.PlayerPrefs.SetInt("ad", 1);
			}
		}
		if (UnityEngine.PlayerPrefs.GetInt("ad") == 1) loading.showad = true;
		else loading.showad = false;
	}
	public virtual void ad_setup()
	{
		Prime31.AdMobAndroid.requestInterstitial("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
	}
	public virtual void show_ad_inter()
	{
		// Shows the interstitial only if "didiap" is 0, "ad" is 1 and the ad has finished loading;
		// otherwise nothing is shown.
		if (((UnityEngine.PlayerPrefs.GetInt("didiap") == 0) && (UnityEngine.PlayerPrefs.GetInt("ad") == 1)) && Prime31.AdMobAndroid.isInterstitialReady()) Prime31.AdMobAndroid.displayInterstitial();
	}
	public virtual void Main()
	{
	}
}
