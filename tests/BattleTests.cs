/*
 * Battle tests for the "test" scene. Each test sets up the loading statics or PlayerPrefs, opens
 * the scene, and runs game time with Engine.Run. It then downs planes through the player program's
 * send command and checks labels, saved progress and scene objects. Enemies are read from the
 * camera's mark_sys each time they are needed, because the array changes as planes spawn and fall.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// Read anew on every call, so the array reflects spawns and kills up to the last frame.
	/// </summary>
	static GameObject[] Enemies() => Part<mark_sys>("camera").enemy;

	/// <summary>
	/// Sends get_damage with 100000, far above any hit points seen here (330, 540). Do then runs
	/// one frame, so the plane's end shows at once.
	/// </summary>
	static void Down(GameObject plane) => Do("send " + plane.name + " get_damage 100000");

	[Fact]
	public void Mission_zero_is_won_by_downing_both_enemies_and_pays_in_the_hangar()
	{
		// Machine-gun damage rises 0.1 a level from 4.0 (the hangar shows 4.0 and then 4.1), so
		// level 4 gives the 4.4 checked below.
		PlayerPrefs.SetInt("lv0mg", 4);
		PlayerPrefs.SetInt("lv0armor", 4);
		Open("test");
		plane_sys player = Part<plane_sys>("player1(Clone)");
		Assert.True(player.main_player);
		Assert.False(Part<ai_sys>("player1(Clone)").enabled);
		Assert.Equal(4.4f, player.machinegun_damage, 3);
		Assert.Equal(330, Part<plane_info>("player1(Clone)").max_hp);
		Assert.Equal("0 / 2", Label("mission_uilabel"));
		Assert.Equal(1, Find("machinegun_bar").transform.localScale.x);
		Assert.Equal(0, Find("shootgun_bar").transform.localScale.x);
		Assert.NotNull(Find("shootgun_no"));
		// Enough time for the first wave to spawn and for the camera to settle 10 units from the
		// player.
		Engine.Run(5.5f);
		Assert.Equal(10, (Find("camera").transform.position - player.transform.position).magnitude, 3);
		Assert.Equal(2, Enemies().Length);
		Down(Enemies()[0]);
		Assert.Equal("1 / 2", Label("mission_uilabel"));
		// The first plane is gone by now, so index 0 is expected to be the remaining enemy.
		Down(Enemies()[0]);
		Assert.Equal("MISSION COMPLETE!", Label("mission_com_uilabel"));
		// Completion saves the reward and the next mission at once, before any later frame runs.
		Assert.Equal((650, 1), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("mission")));
		// The ad plug-in prints a line when an interstitial is displayed, so capturing the console
		// shows the ad came within these 8.1 seconds.
		Assert.Contains("ad: interstitial shown", Output(() => Engine.Run(8.1f)));
		Engine.Run(2.1f);
		Assert.Equal("650", Label("money_uilabel"));
	}

	[Fact]
	public void A_battle_starts_on_a_device_that_writes_the_day_first()
	{
		CultureInfo culture = CultureInfo.CurrentCulture;
		// Only the short date pattern is changed, so a day-first date string is the only
		// difference the scene meets.
		var day_first = (CultureInfo)CultureInfo.InvariantCulture.Clone();
		day_first.DateTimeFormat.ShortDatePattern = "dd/MM/yyyy";
		CultureInfo.CurrentCulture = day_first;
		// The culture is put back in finally, so a throwing Open leaves no day-first culture
		// behind for later tests.
		try { Open("test"); }
		finally { CultureInfo.CurrentCulture = culture; }
		Assert.NotNull(Find("player1(Clone)"));
		Assert.True(loading.showad);
	}

	[Fact]
	public void Losing_the_plane_fails_the_mission_and_pays_nine_coins_a_kill()
	{
		// With one kill before the loss, the payout is 9 coins and mission stays at 0.
		loading.select_mission = 1;
		Open("test");
		Engine.Run(1.1f);
		Down(Find("enemy1(Clone)"));
		Down(Find("player1(Clone)"));
		Assert.Equal("MISSION FAILED!", Label("mission_com_uilabel"));
		Assert.Equal(9, PlayerPrefs.GetInt("money"));
		Assert.Equal(0, PlayerPrefs.GetInt("mission"));
	}

	[Fact]
	public void A_boss_mission_ends_its_last_wave_with_the_stages_boss()
	{
		loading.select_mission = 5;
		loading.bosstype = 1;
		Open("test");
		// Mission 5 with a boss totals seven planes to down.
		Assert.Equal("0 / 7", Label("mission_uilabel"));
		Engine.Run(4.5f);
		Assert.Equal(2, Enemies().Length);
		foreach (GameObject enemy in Enemies()) Down(enemy);
		// The boss has not come after 12.5 more seconds but arrives within the next 2.
		Engine.Run(12.5f);
		Assert.Null(Find("boss1(Clone)"));
		Engine.Run(2);
		GameObject boss = Find("boss1(Clone)");
		Assert.Equal(1.2f, boss.transform.localScale.x);
		Assert.Equal(540, Part<plane_info>("boss1(Clone)").hp);
		Assert.Equal(5, Enemies().Length);
	}

	[Fact]
	public void An_ace_fight_has_a_single_enemy()
	{
		loading.acefight = true;
		Open("test");
		Engine.Run(6);
		Assert.Equal("0 / 1", Label("mission_uilabel"));
		Assert.Single(Enemies());
		Down(Enemies()[0]);
		Assert.Equal("MISSION COMPLETE!", Label("mission_com_uilabel"));
	}

	[Fact]
	public void Direction_marks_point_at_live_enemies_and_hide_the_rest()
	{
		Open("test");
		Engine.Run(2.5f);
		Transform camera = Find("camera").transform;
		GameObject enemy = Find("enemy1(Clone)");
		enemy.transform.position = camera.position + new Vector3(60, 0, 0);
		// One frame lets dir_mark see the moved enemy before the marks are read.
		Engine.Frame();
		// A shown mark sits at local z 2, and a hidden one is parked at local y 700. That makes
		// twenty marks in all here: one shown and 19 hidden.
		GameObject[] shown = Part<dir_mark>("hud").dir_mark_all.Where(m => m.transform.localPosition.z == 2).ToArray();
		Assert.Single(shown);
		Assert.True(shown[0].transform.forward.x > 0.9f);
		Assert.Equal(19, Part<dir_mark>("hud").dir_mark_all.Count(m => m.transform.localPosition.y == 700));
		Down(enemy);
		Engine.Frame();
		Assert.All(Part<dir_mark>("hud").dir_mark_all, m => Assert.Equal(700, m.transform.localPosition.y));
	}
}
