/*
 * Offers a free-coin button behind a growing cooldown and an AdMob interstitial. Times are saved
 * in PlayerPrefs as DateTime strings: freetime marks the last claim, setmultitime the last
 * multiplier change, and nextmulti counts claims. check_time, scheduled every second from Main,
 * shows either the countdown or the button. ui_free_coin grants 80 through ui_com_iap, lengthens
 * the next cooldown and shows an ad.
 */
using UnityEngine;
using Prime31;

[System.Serializable]
public class free_coin_con : MonoBehaviour
{
		public UILabel next_time_uilabel;
		public GameObject free_coin_button;
		public virtual void Start ()
		{
				get_ad ();
				free_coin_button.SetActive (false);
				next_time_uilabel.gameObject.SetActive (false);
				if (string.IsNullOrEmpty (PlayerPrefs.GetString ("freetime"))) {
						PlayerPrefs.SetString ("freetime", System.DateTime.Now.ToString ());
				}
				if (string.IsNullOrEmpty (PlayerPrefs.GetString ("setmultitime"))) {
						PlayerPrefs.SetString ("setmultitime", System.DateTime.Now.ToString ());
				}
				var buf_time = System.DateTime.Now - System.DateTime.Parse (PlayerPrefs.GetString ("setmultitime"));
				// After 5400 seconds without a claim the multiplier resets, which brings the
				// cooldown back to 35 seconds.
				if (buf_time.TotalSeconds > 5400) {
						PlayerPrefs.SetInt ("nextmulti", 0);
				}
		}

		public virtual void check_time ()
		{
				var buf_time = System.DateTime.Now - System.DateTime.Parse (PlayerPrefs.GetString ("freetime"));
				var next_multi = PlayerPrefs.GetInt ("nextmulti");
				// The cooldown is 35 + 15·nextmulti² seconds after freetime. With nextmulti 2 it
				// is 95 s, so 30 s after a claim the label reads 65 s.
				var buf_value = ((int)(35 + next_multi * next_multi * 15 - buf_time.TotalSeconds));
				if (buf_value < 0) {
						buf_value = 0;
				}
				next_time_uilabel.text = "FREE COINS IN:" + buf_value + " s";

				// Nothing is shown while no interstitial is ready. Otherwise the button replaces
				// the countdown once the cooldown ends.
				if ((35 + next_multi * next_multi * 15 - buf_time.TotalSeconds) <= 0) {
						if (AdMobAndroid.isInterstitialReady ()) {
								free_coin_button.SetActive (true);
								next_time_uilabel.gameObject.SetActive (false);
						} else {
								free_coin_button.SetActive (false);
								next_time_uilabel.gameObject.SetActive (false);
						}
				} else {
						if (AdMobAndroid.isInterstitialReady ()) {
								free_coin_button.SetActive (false);
								next_time_uilabel.gameObject.SetActive (true);
						} else {
								free_coin_button.SetActive (false);
								next_time_uilabel.gameObject.SetActive (false);
						}
				}

		}

		public virtual void ui_free_coin ( int id  )
		{
				free_coin_button.SetActive (false);
				PlayerPrefs.SetString ("freetime", System.DateTime.Now.ToString ());
				gameObject.SendMessage ("ui_com_iap", 80, SendMessageOptions.DontRequireReceiver);
				var buf_mult = PlayerPrefs.GetInt ("nextmulti");
				buf_mult++;
				PlayerPrefs.SetInt ("nextmulti", buf_mult);
				PlayerPrefs.SetString ("setmultitime", System.DateTime.Now.ToString ());
				show_ad_inter ();
		}

		public virtual void get_ad ()
		{
				AdMobAndroid.requestInterstitial ("YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
		}

		public virtual void show_ad_inter ()
		{
				// No ad is shown once a purchase has set didiap, and a new interstitial is
				// requested either way.
				if (AdMobAndroid.isInterstitialReady () && PlayerPrefs.GetInt ("didiap") == 0) {
						AdMobAndroid.displayInterstitial ();   
				}
				get_ad ();
		}

		public void Main ()
		{
				InvokeRepeating ("check_time", 1, 1);
		}
}
