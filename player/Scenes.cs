// The five scenes that the scripts load by name, and the planes' prefabs, holding only the objects and values the
// scripts use; every GameObject, UILabel, AudioClip and Transform field a scene leaves unset gets a blank placeholder.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Scenes
{
	/// <summary>
	/// Prefabs built once in Register; Plane takes them out of Engine.Objects, so no scene load
	/// destroys them and they get no updates, while scenes hand them to scripts or clone them.
	/// </summary>
	static GameObject[] players, enemies, bosses;

	public static void Register()
	{
		// Plane arguments run name, hp, speed, machine-gun damage, gun count, then shootgun,
		// sniper and missile damage and missile count; a zero damage leaves that weapon off.
		players = new[] {
			Plane("player1", 300, 30, 4, 2, 0, 0, 0, 0),
			Plane("player2", 450, 34, 6, 2, 30, 0, 80, 2),
			Plane("player3", 600, 38, 8, 4, 40, 120, 120, 4) };
		// For i = 2 this gives enemy2 with 100 hp, speed 30, machine-gun damage 4 and two guns.
		enemies = Enumerable.Range(1, 4).Select(i => Plane("enemy" + i, 40 + i * 30, 26 + i * 2, 2 + i, 2, 0, 0, 0, 0)).ToArray();
		// For i = 3 this gives boss3 with 500 hp, speed 30, machine-gun damage 8 and four guns.
		bosses = Enumerable.Range(1, 4).Select(i => Plane("boss" + i, 200 + i * 100, 30, 5 + i, 4, 0, 0, 0, 0)).ToArray();
		Add("logo", () => new GameObject("logo").AddComponent<logo>());
		Add("loading", () => new GameObject("loading").AddComponent<loading>());
		Add("help", Help);
		Add("mainbar", Mainbar);
		Add("test", Battle);
	}

	/// <summary>
	/// Fill runs after each scene's builder, so it sees every object the scene made.
	/// </summary>
	static void Add(string name, Action build) => Engine.Register(name, () => { build(); Fill(); });

	static void Help()
	{
		help tutorial = new GameObject("help").AddComponent<help>();
		for (int i = 0; i < 6; i++)
		{
			// Panels help0 to help5 start inactive; reflection puts each into the help field of
			// the same name, so help needs public fields by those names or GetField gives null and
			// SetValue throws.
			GameObject panel = Hidden("help" + i, tutorial.transform);
			typeof(help).GetField(panel.name).SetValue(tutorial, panel);
		}
		ingame_ui hud = new GameObject("ui").AddComponent<ingame_ui>();
		hud.help = true;
		hud.cam_sys = new GameObject("camera").AddComponent<cam_sys>();
		// The clone, unlike the prefab, joins Engine.Objects and so runs and can be found.
		hud.cam_sys.player = (GameObject)Object.Instantiate(players[0], new Vector3(0, 140, 0), Quaternion.identity);
		hud.cam_sys.plane_sys = (plane_sys)hud.cam_sys.player.GetComponent("plane_sys");
	}

	static void Mainbar()
	{
		GameObject ui = new GameObject("ui");
		mainbar_ui bar = ui.AddComponent<mainbar_ui>();
		iap_con shop = ui.AddComponent<iap_con>();
		event_con events = ui.AddComponent<event_con>();
		ui.AddComponent<free_coin_con>();
		ui.AddComponent<timelimited_sale_con>();
		bar.born_enemy = new GameObject("al").AddComponent<al>();
		bar.born_enemy.player_all = players;
		bar.rating_bar = Hidden("rating_bar", ui.transform);
		bar.mission_bar = Hidden("mission_bar", ui.transform);
		bar.plane_name_all = new[] { "HAWK", "VIPER", "RAPTOR" };
		bar.plane_price_all = new[] { 2000, 8000, 20000 };
		// Row makes children named stage_lock0 to stage_lock3; the mission rows go under the
		// inactive mission_bar and stay hidden with it.
		bar.stage_lock = Row<GameObject>("stage_lock", 4, ui.transform);
		bar.stage_complete_uilabel = Row<UILabel>("stage_complete_uilabel", 4, ui.transform);
		bar.mission_lock = Row<GameObject>("mission_lock", 12, bar.mission_bar.transform);
		bar.mission_complete = Row<GameObject>("mission_complete", 12, bar.mission_bar.transform);
		bar.boss_coin_uilabel = Row<UILabel>("boss_coin_uilabel", 2, bar.mission_bar.transform);
		shop.iap_id = new[] { "coins_199", "coins_499", "coins_999", "coins_1999", "coins_4999", "coins_9999",
			"one_999", "one_1999", "one_4999", "one_9999", "ac_time_499", "ac_time_999", "ac_time_1999" };
		shop.product_key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
		int[] charge_need = { 10, 50, 100 }, reward_amount = { 20000, 120000, 300000 };
		// Entry i pairs charge_need[i] with reward_amount[i]: entry 1 needs 50 and rewards 120000.
		events.event_collect = Enumerable.Range(0, 3).Select(i => new event_collect {
			charge_need = charge_need[i], reward_amount = reward_amount[i],
			collect_button = Child("collect_button" + i, ui.transform),
			collect_state_uilabel = (UILabel)Blank(typeof(UILabel), "collect_state_uilabel" + i, ui.transform) }).ToArray();
		new GameObject("earth").AddComponent<earth_rot>();
	}

	static void Battle()
	{
		ingame_ui ui = new GameObject("ui").AddComponent<ingame_ui>();
		ui.finalbar = Hidden("finalbar", ui.transform);
		ui.born_enemy = new GameObject("al").AddComponent<al>();
		ui.born_enemy.enemy_all = enemies;
		ui.born_enemy.boss_all = bosses;
		ui.born_enemy.player_all = players;
		ui.born_enemy.bianjie = Child("bianjie", ui.born_enemy.transform).AddComponent<bianjie>();
		GameObject camera = new GameObject("camera");
		ui.cam_sys = camera.AddComponent<cam_sys>();
		ui.cam_sys.guilayer = camera.AddComponent<GUILayer>();
		dir_mark marks = Child("hud", camera.transform).AddComponent<dir_mark>();
		marks.mark_sys = camera.AddComponent<mark_sys>();
		marks.buf0 = Child("buf0", marks.transform);
	}

	static GameObject Plane(string name, int hp, float speed, float mg, int guns, float sg, float sn, float missile, int missiles)
	{
		GameObject plane = new GameObject(name);
		plane_sys sys = plane.AddComponent<plane_sys>();
		plane.AddComponent<plane_info>().max_hp = hp;
		plane.AddComponent<ai_sys>();
		plane.AddComponent<AudioSource>();
		plane.AddComponent<TrailRenderer>();
		sys.plane_speed = speed;
		sys.plane_enegy_max = 100;
		sys.machinegun_damage = mg;
		sys.machinegun_sys = plane.AddComponent<machinegun_sys>();
		sys.machinegun_sys.machinegun_overheat_max = 100;
		sys.machinegun_sys.weapon_fire = Row<GameObject>("gun", guns, plane.transform);
		// Weapons with zero damage get no component; Fill leaves such fields null, as it only
		// makes blanks for GameObject, UILabel, Transform and AudioClip.
		if (sg > 0)
		{
			sys.shootgun_damage = sg;
			sys.shootgun_sys = plane.AddComponent<shootgun_sys>();
			sys.shootgun_sys.shootgun_reload_max = 3;
		}
		if (sn > 0)
		{
			sys.sniper_damage = sn;
			sys.sniper_sys = plane.AddComponent<sniper_sys>();
			sys.sniper_sys.sniper_reload_max = 5;
		}
		if (missile > 0)
		{
			sys.missile_damage = missile;
			sys.missile_count = missiles;
			sys.missile_con = plane.AddComponent<missile_con>();
			sys.missile_con.missile_reload_max = 8;
		}
		return Engine.Prefab(plane);
	}

	static GameObject Child(string name, Transform parent)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent;
		return child;
	}

	static GameObject Hidden(string name, Transform parent)
	{
		GameObject hidden = Child(name, parent);
		// An inactive object and its subtree get no script calls, are not found by GameObject.Find
		// and are not listed by look.
		hidden.SetActive(false);
		return hidden;
	}

	/// <summary>
	/// Row&lt;UILabel&gt;("boss_coin_uilabel", 2, t) gives labels on new children
	/// boss_coin_uilabel0 and boss_coin_uilabel1 of t.
	/// </summary>
	static T[] Row<T>(string name, int count, Transform parent) => Enumerable.Range(0, count).Select(i => (T)Blank(typeof(T), name + i, parent)).ToArray();

	static object Blank(Type type, string name, Transform parent)
	{
		// A clip is only a named object, with no GameObject in the scene.
		if (type == typeof(AudioClip)) return new AudioClip { name = name };
		// Any other type gives null, so Fill leaves fields of that type unset.
		if (type != typeof(GameObject) && type != typeof(UILabel) && type != typeof(Transform)) return null;
		GameObject blank = Child(name, parent);
		if (type == typeof(UILabel)) return blank.AddComponent<UILabel>();
		return type == typeof(Transform) ? blank.transform : blank;
	}

	static void Fill()
	{
		// ToArray is needed because Blank creates GameObjects, which join Engine.Objects and would
		// break a live enumeration of it.
		foreach (GameObject root in Engine.Objects.Where(g => g.transform.parent == null).ToArray())
			foreach (MonoBehaviour script in root.GetComponentsInChildren<MonoBehaviour>())
				foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
					if (field.GetValue(script) == null && Blank(field.FieldType, field.Name, script.transform) is object blank)
						field.SetValue(script, blank);
	}
}
