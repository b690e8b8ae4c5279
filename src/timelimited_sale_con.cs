/*
 * Runs a repeating time-limited offer window keyed on a saved "start_time" string. Once Main
 * schedules it, tl_refresh_time runs every second, counts down to start + 48 * time_scale and then
 * calls tl_refresh_enter_button. That method shows the entry button only inside the window and
 * moves the saved start when the offers sell out or the start drifts far out of range. Three
 * flags, "ac_time_499", "ac_time_999" and "ac_time_1999", decide which offer buttons show, and
 * tl_reset_iap clears them all.
 */
using UnityEngine;

[System.Serializable]
public class timelimited_sale_con : MonoBehaviour
{
   	public GameObject time_limited_button;
	public GameObject time_limited_bar;
    
	public UILabel button_time_label;
	public UILabel bar_time_label;

	public GameObject button_time_499;
	public GameObject button_time_999;
	public GameObject button_time_1999;
	
	public string start_time;
	
	public int hour_c;
	public int minute_c;
	public int sec_c;
	
	/// <summary>
	/// Seconds per time unit; the default 3600 makes the window 48 hours.
	/// </summary>
	public int time_scale = 3600;
	
	public void Start ()
	{
		if (PlayerPrefs.GetString("start_time").Length < 1)
		    PlayerPrefs.SetString("start_time", System.DateTime.Now.ToString());

        print(PlayerPrefs.GetString("start_time"));
		
		time_limited_button.SetActive(false);
		time_limited_bar.SetActive(false);
		
		tl_refresh_iap_button();
	}
	
	public void tl_refresh_time ()
	{
        // Both sides pass through DateTime.Parse of a default-format string, so now has the same
        // whole-second precision as the stored start.
        System.TimeSpan time = System.DateTime.Parse(PlayerPrefs.GetString("start_time")).AddSeconds(48 * time_scale) - System.DateTime.Parse(System.DateTime.Now.ToString());       
		
        int sc = (int)time.TotalSeconds;
        
        // When sc is not positive the counters keep their previous values.
        if (sc > 0)
        {
            hour_c = sc / 3600;
            minute_c = (sc - hour_c * 3600) / 60;
            sec_c = sc - hour_c * 3600 - minute_c * 60;
        }
				
		string time_ = hour_c.ToString()+":"+minute_c.ToString()+":"+sec_c.ToString();
		button_time_label.text = time_;
		
		bar_time_label.text = "END IN "+ time_;
		
		tl_refresh_enter_button();
	}
	
	public void tl_refresh_iap_button ()
	{
		if (PlayerPrefs.GetInt("ac_time_499") == 0)
			button_time_499.SetActive(true);
		else
			button_time_499.SetActive(false);
			
		if (PlayerPrefs.GetInt("ac_time_999") == 0)
			button_time_999.SetActive(true);
		else
			button_time_999.SetActive(false);
		
		if (PlayerPrefs.GetInt("ac_time_1999") == 0)
			button_time_1999.SetActive(true);
		else
			button_time_1999.SetActive(false);
	}
	
    public void tl_refresh_enter_button ()
    {
        System.TimeSpan time = System.DateTime.Parse(PlayerPrefs.GetString("start_time")) - System.DateTime.Parse(System.DateTime.Now.ToString());
        int sc = (int)time.TotalSeconds;
        
        // The window is open from start until 48 units later. Selling all three offers moves the
        // next start 24 units into the future and resets the flags.
        if (sc <= 0 && sc >  - (48*time_scale))
        {
            time_limited_button.SetActive(true);
			
			if (tl_check_soldout())
			{
				PlayerPrefs.SetString("start_time", System.DateTime.Now.AddSeconds(24 * time_scale).ToString());
				tl_reset_iap();
				time_limited_button.SetActive(false);
				time_limited_bar.SetActive(false);
				
			}
			
        }
        else
        {
            time_limited_button.SetActive(false);
            time_limited_bar.SetActive(false);
			
			// Outside the window the start is reset to 10 s ahead only when it lies over 72 units
			// in the past or over 24 units ahead. With time_scale 3600, a start 60 hours ago just
			// waits, while one 73 hours ago restarts.
			if (sc < - (72*time_scale)  || sc > 24*time_scale)
			{
				PlayerPrefs.SetString("start_time", System.DateTime.Now.AddSeconds(10).ToString());
				start_time = PlayerPrefs.GetString("start_time");
				tl_reset_iap();
			}
			
        }
    }
	
	public void tl_reset_iap()
	{
	    PlayerPrefs.SetInt("ac_time_499", 0);
        PlayerPrefs.SetInt("ac_time_999", 0);
        PlayerPrefs.SetInt("ac_time_1999", 0);
		
		tl_refresh_iap_button();
	}
	
	/// <summary>
	/// True only when all three flags are nonzero.
	/// </summary>
	public bool tl_check_soldout()
	{
		bool tmp = false;
		
		if ( PlayerPrefs.GetInt("ac_time_1999") != 0
		  && PlayerPrefs.GetInt("ac_time_999") != 0 
		  && PlayerPrefs.GetInt("ac_time_499") != 0
		  )
		{
			tmp = true;
		}
		
		return tmp;
	}

	/// <summary>
	/// Schedules tl_refresh_time every second, starting 0.05 s after this call; nothing here
	/// cancels it.
	/// </summary>
	public void Main ()
	{
		
	    InvokeRepeating("tl_refresh_time",0.05f,1);
		
	}
}
