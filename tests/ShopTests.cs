/*
 * Shop tests for the hangar's coin offers, event rewards, free coins and time-limited sale.
 * Purchases go through the billing plug-in, which refuses unless GoogleIAB.paid is set, and ads
 * print a console line. Times are stored in PlayerPrefs as DateTime strings and moved into the
 * past to make counters run out.
 */
using System;
using Prime31;
using UnityEngine;
using Xunit;

public class ShopTests : GameTest
{
	[Fact]
	public void Coin_shop_credits_only_paid_purchases_once_each()
	{
		Open("mainbar");
		Assert.NotNull(Find("button_one_1999"));
		Assert.Null(Find("button_one_4999"));
		// Offer 6 is refused while unpaid and credits nothing.
		Assert.Contains("billing: purchase of one_999 refused", Output(() => Press("iap_con_do_iap", 6)));
		Assert.Equal("0", Label("money_uilabel"));
		GoogleIAB.paid = true;
		// A paid offer is consumed and credited. It counts 10 toward the charged total and marks
		// that a purchase was made.
		Assert.Contains("billing: one_999 consumed", Output(() => Press("iap_con_do_iap", 6)));
		Assert.Equal("100000", Label("money_uilabel"));
		Assert.Equal((1, 10, 1), (PlayerPrefs.GetInt("one_999"), PlayerPrefs.GetInt("iap_count"), PlayerPrefs.GetInt("didiap")));
		// A bought one-time offer loses its button, and the first event reward becomes available.
		Assert.Null(Find("button_one_999"));
		Assert.Equal("AVAILABEL", Label("collect_state_uilabel0"));
		// Buying offer 7 brings up the next tier's button.
		Press("iap_con_do_iap", 7);
		Assert.NotNull(Find("button_one_4999"));
		Press("iap_con_do_iap", 10);
		Assert.Null(Find("button_time_499"));
		Open("mainbar");
		Press("iap_con_do_iap", 0);
		// Each paid offer adds its coins once: the four purchases sum to 365000.
		Assert.Equal(100000 + 200000 + 55000 + 10000, PlayerPrefs.GetInt("money"));
	}

	[Fact]
	public void Event_rewards_follow_what_was_charged_and_pay_once_collected()
	{
		// A charged total of 60 opens event reward 1 but not reward 2.
		PlayerPrefs.SetInt("iap_count", 60);
		Open("mainbar");
		Assert.Equal(("AVAILABEL", "NOT AVAILABEL", "60 $"), (Label("collect_state_uilabel1"), Label("collect_state_uilabel2"), Label("charged_amount_uilabel")));
		Assert.Null(Find("collect_button2"));
		Press("event_get_reward", 1);
		Assert.Equal("120000", Label("money_uilabel"));
		Assert.Equal("COLLECTED", Label("collect_state_uilabel1"));
		Assert.Null(Find("collect_button1"));
	}

	[Fact]
	public void Free_coins_count_down_pay_eighty_and_wait_longer_next_time()
	{
		// Ten seconds into a wait of about 35, so after one more second the counter shows 24 or
		// 25.
		PlayerPrefs.SetString("freetime", DateTime.Now.AddSeconds(-10).ToString());
		Open("mainbar");
		Engine.Run(1);
		Assert.Matches("FREE COINS IN:2[45] s", Label("next_time_uilabel"));
		Assert.Null(Find("free_coin_button"));
		PlayerPrefs.SetString("freetime", DateTime.Now.AddSeconds(-40).ToString());
		Engine.Run(1);
		Assert.Null(Find("next_time_uilabel"));
		// Collecting free coins shows an interstitial and pays 80, then restarts the wait at about
		// 50 seconds.
		Assert.Contains("ad: interstitial shown", Output(() => Press("ui_free_coin")));
		Assert.Equal("80", Label("money_uilabel"));
		Engine.Run(1);
		Assert.Matches("FREE COINS IN:(49|50) s", Label("next_time_uilabel"));
		// After 91 minutes the stored nextmulti is reset to 0 on opening.
		PlayerPrefs.SetString("setmultitime", DateTime.Now.AddMinutes(-91).ToString());
		Open("mainbar");
		Assert.Equal(0, PlayerPrefs.GetInt("nextmulti"));
	}

	[Fact]
	public void Time_limited_sale_runs_for_its_window_and_restarts_when_sold_out_or_expired()
	{
		Open("mainbar");
		Engine.Run(0.1f);
		Assert.NotNull(Find("time_limited_button"));
		Assert.NotNull(Find("button_time_999"));
		// A fresh sale runs for about 48 hours.
		Assert.Matches(@"END IN 4[78]:\d+:\d+", Label("bar_time_label"));
		foreach (string offer in new[] { "ac_time_499", "ac_time_999", "ac_time_1999" }) PlayerPrefs.SetInt(offer, 1);
		// Once all three sale offers are sold, the sale closes, its counters reset, and start_time
		// is set about 24 hours ahead.
		Engine.Run(1);
		Assert.Null(Find("time_limited_button"));
		Assert.Equal(0, PlayerPrefs.GetInt("ac_time_499"));
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("start_time")) - DateTime.Now).TotalHours, 23.9, 24);
		// A start time 80 hours back has expired, so a new one is set a few seconds ahead.
		PlayerPrefs.SetString("start_time", DateTime.Now.AddHours(-80).ToString());
		Engine.Run(1);
		Assert.InRange((DateTime.Parse(PlayerPrefs.GetString("start_time")) - DateTime.Now).TotalSeconds, 5, 10);
	}
}
