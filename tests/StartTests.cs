/*
 * Tests for the splash, loading and tutorial scenes. Each checks when a scene hands over to the
 * next by running game time on either side of the switch.
 */
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void Splash_leads_to_the_tutorial_on_the_first_run_and_to_the_hangar_after()
	{
		Open("logo");
		// The splash switches scenes between 1.9 and 2.1 seconds.
		Engine.Run(1.9f);
		Assert.Equal("logo", Engine.scene);
		Engine.Run(0.2f);
		Assert.Equal("help", Engine.scene);
		// One frame runs the help scene's scripts, which store help as 1, so the next splash goes
		// to the hangar.
		Engine.Frame();
		Open("logo");
		Engine.Run(2.1f);
		Assert.Equal("mainbar", Engine.scene);
	}

	[Fact]
	public void Loading_screen_opens_the_scene_it_is_given_after_two_seconds()
	{
		loading.levelname = "mainbar";
		Open("loading");
		Engine.Run(1.9f);
		Assert.Equal("loading", Engine.scene);
		Engine.Run(0.2f);
		Assert.Equal("mainbar", Engine.scene);
	}

	[Fact]
	public void Tutorial_shows_its_panels_in_turn_over_the_hud_then_goes_to_the_hangar()
	{
		Open("help");
		Assert.Equal(1, PlayerPrefs.GetInt("help"));
		Assert.Equal(1, Find("machinegun_bar").transform.localScale.x);
		Assert.NotNull(Find("shootgun_no"));
		loading.showad = true;
		Engine.Run(0.5f);
		// Each panel's time on screen, checked in turn as each one replaces the previous.
		float[] shown = { 2, 5, 4, 10, 10, 12 };
		for (int i = 0; i < 6; i++)
		{
			Engine.Run(shown[i]);
			Assert.NotNull(Find("help" + i));
			Assert.Null(Find("help" + (i - 1)));
		}
		// With showad set, the tutorial's end destroys the ad banner before leaving through the
		// loading screen.
		Assert.Contains("ad: banner destroyed", Output(() => Engine.Run(9)));
		Assert.Equal("loading", Engine.scene);
		Engine.Run(2);
		Assert.Equal("mainbar", Engine.scene);
	}
}
