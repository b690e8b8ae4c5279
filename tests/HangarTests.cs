/*
 * Hangar tests for the "mainbar" scene. Progress is seeded in PlayerPrefs before opening. UI
 * buttons are then pressed through Press, which sends a func name and value to the ui object. Each
 * test checks labels, objects that appear or vanish, PlayerPrefs, and scene changes through the
 * loading screen.
 */
using UnityEngine;
using Xunit;

public class HangarTests : GameTest
{
	[Fact]
	public void Hangar_shows_money_plane_stages_and_the_start_bar()
	{
		PlayerPrefs.SetInt("money", 500);
		// A stored rating of 1 is paid as 2000 coins on opening (500 becomes 2500) and marked 2.
		PlayerPrefs.SetInt("rating", 1);
		// Twelve missions a stage: 13 completes stage 0 (12 / 12) and leaves stage 1 at 1 / 12,
		// while stage 2 stays locked.
		PlayerPrefs.SetInt("mission", 13);
		Open("mainbar");
		Assert.Equal("2500", Label("money_uilabel"));
		Assert.Equal(2, PlayerPrefs.GetInt("rating"));
		Assert.Equal("HAWK", Label("plane_name_uilabel"));
		Assert.Equal("4.0 * 2", Label("machinrgun_uilabel"));
		Assert.Equal("0", Label("shootgun_uilabel"));
		Assert.NotNull(Find("shootgun_no"));
		GameObject plane = Find("player1(Clone)");
		// The display plane is stopped, muted and has its trail switched off.
		Assert.True(Part<plane_sys>("player1(Clone)").stop);
		Assert.Equal(0, plane.GetComponentsInChildren<AudioSource>()[0].volume);
		Assert.False(plane.GetComponentsInChildren<TrailRenderer>()[0].enabled);
		Assert.Null(Find("stage_lock0"));
		Assert.Null(Find("stage_lock1"));
		Assert.NotNull(Find("stage_lock2"));
		Assert.Equal("12 / 12", Label("stage_complete_uilabel0"));
		Assert.Equal("1 / 12", Label("stage_complete_uilabel1"));
		// The start bar first appears between 2.4 and 2.6 seconds after opening. On the second
		// opening below it is up within 1.1 seconds.
		Engine.Run(2.4f);
		Assert.Null(Find("startbar"));
		Engine.Run(0.2f);
		Assert.NotNull(Find("startbar"));
		Open("mainbar");
		Engine.Run(1.1f);
		Assert.NotNull(Find("startbar"));
	}

	[Fact]
	public void Browsing_planes_stays_in_bounds_and_shows_owned_buyable_or_locked()
	{
		PlayerPrefs.SetInt("mission", 4);
		Open("mainbar");
		// Going back from the first plane keeps HAWK selected rather than leaving the list.
		Press("ui_pre");
		Assert.Equal("HAWK", Label("plane_name_uilabel"));
		Assert.NotNull(Find("button_mission"));
		Press("ui_next");
		Assert.Equal("VIPER", Label("plane_name_uilabel"));
		Assert.Equal("8000", Label("plane_price_uilabel"));
		Assert.NotNull(Find("plane_buy"));
		Assert.Null(Find("button_mission"));
		Assert.NotNull(Find("rating_bar"));
		Press("ui_next");
		// With mission only at 4, the fourth plane is locked rather than buyable.
		Press("ui_next");
		Assert.Equal("RAPTOR", Label("plane_name_uilabel"));
		Assert.NotNull(Find("plane_lock"));
		Assert.Null(Find("plane_buy"));
	}

	[Fact]
	public void Buying_a_plane_takes_its_price_or_is_refused_without_money()
	{
		// One coin short of VIPER's 8000 price, so the first buy is refused and plane_id stays 0.
		PlayerPrefs.SetInt("money", 7999);
		Open("mainbar");
		Press("ui_next");
		Press("ui_buy");
		Assert.Equal("7999", Label("money_uilabel"));
		Assert.Equal(0, PlayerPrefs.GetInt("plane_id"));
		// ui_com_iap credits its value in coins, so this one coin makes the price exactly.
		Press("ui_com_iap", 1);
		Press("ui_buy");
		Assert.Equal("0", Label("money_uilabel"));
		Assert.Equal(1, PlayerPrefs.GetInt("plane_id"));
		Assert.NotNull(Find("button_mission"));
	}

	[Fact]
	public void Upgrades_cost_more_each_level_and_stop_at_level_eight()
	{
		PlayerPrefs.SetInt("money", 1500);
		// Armor starts at 7, so a single upgrade reaches the top level 8.
		PlayerPrefs.SetInt("lv0armor", 7);
		Open("mainbar");
		Assert.Null(Find("up_sg"));
		// Each upgrade costs 150 times the new level. Machine-gun LV.1 costs 150, LV.2 is priced
		// 300, and armor LV.8 costs 1200, so 1500 falls to 150.
		Press("ui_upgrade", 0);
		Assert.Equal("1350", Label("money_uilabel"));
		Assert.Equal("LV.1", Label("up_mg_lv_uilabel"));
		Assert.Equal("4.1 * 2", Label("machinrgun_uilabel"));
		Assert.Equal("300", Label("up_mg_price_uilabel"));
		Assert.NotNull(Find("up_hp"));
		Press("ui_upgrade", 3);
		Assert.Equal("LV.8", Label("up_armor_lv_uilabel"));
		Assert.Null(Find("up_hp"));
		// With 150 left, the 300 upgrade is refused and the level stays 1.
		Press("ui_upgrade", 0);
		Assert.Equal("LV.1", Label("up_mg_lv_uilabel"));
		Assert.Equal("150", Label("money_uilabel"));
	}

	[Fact]
	public void Stages_and_missions_open_by_progress_and_lead_into_battle()
	{
		// Mission 17 opens stage 1 at its fifth mission (12 + 5), while stage 2 stays shut.
		PlayerPrefs.SetInt("mission", 17);
		Open("mainbar");
		Press("ui_select_stage", 2);
		Assert.Null(Find("mission_bar"));
		Press("ui_select_stage", 1);
		Assert.Equal("STAGE - 2", Label("mission_stage_uilabel"));
		Assert.NotNull(Find("mission_complete4"));
		Assert.Null(Find("mission_lock5"));
		Assert.Null(Find("mission_complete5"));
		Assert.NotNull(Find("mission_lock6"));
		Assert.Equal("+10000", Label("boss_coin_uilabel1"));
		// Mission 6 is locked, so the press leaves the hangar unchanged.
		Press("ui_select_mission", 6);
		Assert.Equal("mainbar", Engine.scene);
		Press("ui_select_mission", 5);
		// The chosen mission is stored as an overall number, 12 + 5 = 17, with its stage and boss
		// type.
		Assert.Equal((17, 1, 1, "loading"), (loading.select_mission, loading.select_stage, loading.bosstype, Engine.scene));
		Engine.Run(2.1f);
		Assert.Equal("test", Engine.scene);
		Open("mainbar");
		Press("ui_go_ace");
		Assert.True(loading.acefight);
		Assert.Equal(("test", "loading"), (loading.levelname, Engine.scene));
	}

	[Fact]
	public void Rating_links_help_and_quit()
	{
		Open("mainbar");
		string links = Output(() => { Press("ui_ad_01"); Press("ui_ad_02"); Press("ui_ad_04"); Press("ui_more_game"); Press("ui_go_rating"); });
		// Counts the store links opened: the five presses each open one.
		Assert.Equal(5, links.Split("open URL https://play.google.com/store/apps/").Length - 1);
		Assert.Equal("0", Label("money_uilabel"));
		// The rating press pays its 2000 only after about a second.
		Engine.Run(1);
		Assert.Equal("2000", Label("money_uilabel"));
		Press("ui_help");
		Assert.Equal(("help", "loading"), (loading.levelname, Engine.scene));
		Open("mainbar");
		Press("ui_quit");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void Earth_spins_while_dragged_and_slows_after_release()
	{
		Open("mainbar");
		earth_rot earth = Part<earth_rot>("earth");
		Do("mouse 100 300 down");
		Do("mouse 400 300");
		Engine.Run(1);
		Assert.True(earth.rot_speed > 1);
		Assert.True(earth.transform.eulerAngles.y > 180);
		Do("mouse 400 300 up");
		float speed = earth.rot_speed;
		Engine.Run(1);
		// After release the spin keeps slowing, below 90% of its release speed within a second.
		Assert.InRange(earth.rot_speed, 0, speed * 0.9f);
	}

	[Fact]
	public void A_button_press_sends_its_func_with_its_value()
	{
		Open("mainbar");
		Press("ui_com_iap", 500);
		Assert.Equal("500", Label("money_uilabel"));
	}
}
