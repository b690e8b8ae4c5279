/*
 * Handles Google Play purchases through GoogleIAB. Start subscribes to purchase success,
 * initialises billing with product_key, updates the one-time offer buttons and marks the store
 * ready. A purchase is requested by index into iap_id. On success, the product is mapped back to
 * its index, coins are granted with ui_com_iap, the spend is added to iap_count and the product is
 * consumed. OnDestroy removes the handler added in Start.
 */
using UnityEngine;
using Prime31;

[System.Serializable]
public class iap_con : MonoBehaviour
{
		public string[] iap_id;
		public string product_key;

		/// <summary>
		/// Set in Start right after init, without waiting for a billing callback.
		/// </summary>
		public bool isready;
		public GameObject button_one_999;
		public GameObject button_one_1999;
		public GameObject button_one_4999;
		public GameObject button_one_9999;

		public virtual void Start ()
		{
				isready = false;
				GoogleIAB.purchaseSucceededEvent += iap_con_finish_iap;
				GoogleIAB.init (product_key);
				refresh_iab_button ();
				iap_con_ready ();
		}

		public virtual void iap_con_ready ()
		{
				isready = true;
		}

		public virtual void iap_con_do_iap (int id)
		{
				print ("try buy " + iap_id [id]);
				if (isready) {
						GoogleIAB.purchaseProduct (iap_id [id]);
				}
		}

		public virtual void iap_con_finish_iap (string productId)
		{
				// 99 marks an unknown product. It matches no branch and grants nothing, though
				// didiap is still set and the product is still consumed. If IDs repeat, the last
				// match wins.
				var id_index = 99;
				for (int i=0; i<iap_id.Length; i++) {
						if (productId == iap_id [i]) {
								id_index = i;
						}
				}

				// Indices 0 to 5 are repeatable packs, 6 to 9 also set one_ flags that hide their
				// buttons, and 10 to 12 set ac_time_ flags. Example: index 1 grants 29000 and adds
				// 5 to iap_count.
				if (id_index == 0) {
						gameObject.SendMessage ("ui_com_iap", 10000, SendMessageOptions.DontRequireReceiver);
						record_iab (2);
				}
				if (id_index == 1) {
						gameObject.SendMessage ("ui_com_iap", 29000, SendMessageOptions.DontRequireReceiver);
						record_iab (5);
				}
				if (id_index == 2) {
						gameObject.SendMessage ("ui_com_iap", 50000, SendMessageOptions.DontRequireReceiver);
						record_iab (10);
				}
				if (id_index == 3) {
						gameObject.SendMessage ("ui_com_iap", 100000, SendMessageOptions.DontRequireReceiver);
						record_iab (20);
				}
				if (id_index == 4) {
						gameObject.SendMessage ("ui_com_iap", 250000, SendMessageOptions.DontRequireReceiver);
						record_iab (50);
				}
				if (id_index == 5) {
						gameObject.SendMessage ("ui_com_iap", 500000, SendMessageOptions.DontRequireReceiver);
						record_iab (100);
				}
				if (id_index == 6) {
						gameObject.SendMessage ("ui_com_iap", 100000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("one_999", 1);
						record_iab (10);
				}
				if (id_index == 7) {
						gameObject.SendMessage ("ui_com_iap", 200000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("one_1999", 1);
						record_iab (20);
				}
				if (id_index == 8) {
						gameObject.SendMessage ("ui_com_iap", 500000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("one_4999", 1);
						record_iab (50);
				}
				if (id_index == 9) {
						gameObject.SendMessage ("ui_com_iap", 1000000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("one_9999", 1);
						record_iab (100);
				}
				if (id_index == 10) {
						gameObject.SendMessage ("ui_com_iap", 55000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("ac_time_499", 1);
						record_iab (5);
				}
				if (id_index == 11) {
						gameObject.SendMessage ("ui_com_iap", 110000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("ac_time_999", 1);
						record_iab (10);
				}
				if (id_index == 12) {
						gameObject.SendMessage ("ui_com_iap", 215000, SendMessageOptions.DontRequireReceiver);
						PlayerPrefs.SetInt ("ac_time_1999", 1);
						record_iab (20);
				}
				// free_coin_con's show_ad_inter checks didiap, so no interstitials are shown after
				// any purchase.
				PlayerPrefs.SetInt ("didiap", 1);
				refresh_iab_button ();
				gameObject.SendMessage ("tl_refresh_iap_button", SendMessageOptions.DontRequireReceiver);
				// Consuming the product lets it be bought again.
				GoogleIAB.consumeProduct (productId);
		}

		public virtual void refresh_iab_button ()
		{
				if (PlayerPrefs.GetInt ("one_999") == 1) {
						button_one_999.SetActive (false);
				} else {
						button_one_999.SetActive (true);
				}
				if (PlayerPrefs.GetInt ("one_1999") == 1) {
						button_one_1999.SetActive (false);
				} else {
						button_one_1999.SetActive (true);
				}
				// The 4999 and 9999 offers appear only after both 999 and 1999 are bought, and
				// each hides once bought itself.
				if (PlayerPrefs.GetInt ("one_999") == 1 && PlayerPrefs.GetInt ("one_1999") == 1) {
						if (PlayerPrefs.GetInt ("one_4999") == 1) {
								button_one_4999.SetActive (false);
						} else {
								button_one_4999.SetActive (true);
						}
						if (PlayerPrefs.GetInt ("one_9999") == 1) {
								button_one_9999.SetActive (false);
						} else {
								button_one_9999.SetActive (true);
						}
				} else {
						button_one_4999.SetActive (false);
						button_one_9999.SetActive (false);
				}
		}

		public virtual void record_iab ( int iap_amount  )
		{
				PlayerPrefs.SetInt ("iap_count", PlayerPrefs.GetInt ("iap_count") + iap_amount);
				// Lets event_con on this GameObject update its reward tiers right after the new
				// total is saved.
				gameObject.SendMessage ("event_refresh_reward", SendMessageOptions.DontRequireReceiver);
		}

		public virtual void OnDestroy ()
		{
				// Without this, the static event would keep calling a destroyed component.
				GoogleIAB.purchaseSucceededEvent -= iap_con_finish_iap;
		}

		public void Main(){}
}
