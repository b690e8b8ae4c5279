/*
 * Shows reward tiers unlocked by the total stored in PlayerPrefs iap_count, each claimable once
 * through a per-index event_reward flag. event_refresh_reward rebuilds every button and label from
 * those preferences. event_get_reward records a claim, refreshes, then sends the tier's
 * reward_amount as ui_com_iap to components on this GameObject.
 */
using UnityEngine;
[System.Serializable]
public class event_collect
{
	public int charge_need;
	public int reward_amount;
	public GameObject collect_button;
	public UILabel collect_state_uilabel;
}

[System.Serializable]
public class event_con : MonoBehaviour
{
		public event_collect[] event_collect;
		public UILabel charged_amount_uilabel;
		public virtual void  Start ()
		{
				event_refresh_reward ();
		}

		public virtual void  event_refresh_reward ()
		{
				var iap_count = PlayerPrefs.GetInt ("iap_count");
				for (int i = 0; i < event_collect.Length; i++) {
						// A tier is reached when iap_count is at least charge_need. The saved flag
						// then decides between the collect button and the collected label.
						if (event_collect [i].charge_need <= iap_count) {
								if (PlayerPrefs.GetInt ("event_reward" + i) != 0) {
										event_collect [i].collect_button.SetActive (false);
										event_collect [i].collect_state_uilabel.text = "COLLECTED";
								} else {
										event_collect [i].collect_button.SetActive (true);
										event_collect [i].collect_state_uilabel.text = "AVAILABEL";
								}
						} else {
								event_collect [i].collect_button.SetActive (false);
								event_collect [i].collect_state_uilabel.text = "NOT AVAILABEL";
						}
				}
				charged_amount_uilabel.text = iap_count + " $";
		}

		public virtual void  event_get_reward ( int id  )
		{  
				PlayerPrefs.SetInt ("event_reward" + id, 1);
				event_refresh_reward ();
				gameObject.SendMessage ("ui_com_iap", this.event_collect [id].reward_amount, SendMessageOptions.DontRequireReceiver);
		}

		public void Main ()
		{
		}
}
