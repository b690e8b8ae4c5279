/*
 * Drives a hangar and mission-select menu whose progress lives entirely in PlayerPrefs. The saved
 * "money" key holds the balance, "plane_id" holds the highest owned plane index, "mission" counts
 * cleared missions, and each plane's upgrade levels sit under keys built as "lv" + plane index +
 * stat tag. Browsing with ui_next and ui_pre changes the field plane_id and calls refresh_plane.
 * refresh_plane spawns that plane through born_enemy, lets refresh_upgrade_bar fill the upgrade
 * labels from its stats, and then copies those labels into the summary panel. Purchases and
 * upgrades deduct money, save the new state and call refresh_plane again, while the launch methods
 * hand the choice to the static loading fields before loading the "loading" scene.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class mainbar_ui : MonoBehaviour
{
    public GameObject mainbar;
    public GameObject playerbar;
    public GameObject startbar;
    
    public GameObject rating_bar;
    
    
    public GameObject ace_button;
    public UILabel ace_uilabel;
    public GameObject mission_button;
    public UILabel mission_uilabel;
    public UILabel money_uilabel;
    public AudioClip no_sound;
    public AudioClip buy_sound;

    /// <summary>
    /// Indexed by plane_id, as is plane_price_all, so both need an entry for every index ui_next
    /// can reach.
    /// </summary>
    public string[] plane_name_all;
    public UILabel plane_name_uilabel;
    public UILabel plane_price_uilabel;
    public GameObject plane_buy;
    public int[] plane_price_all;
    public GameObject plane_lock;
    public GameObject button_mission;

    public GameObject shootgun_no;
    public GameObject sniper_no;

    public UILabel machinrgun_uilabel;
    public UILabel shootgun_uilabel;
    public UILabel sniper_uilabel;
    public UILabel armor_uilabel;
    public UILabel speed_uilabel;
    public UILabel energy_uilabel;
    public UILabel missile_uilabel;
    public GameObject missile_no;

    public al born_enemy;
    /// <summary>
    /// The plane currently shown, which may be above the owned range; refresh_plane compares it
    /// with the saved "plane_id" to pick the owned, buyable or locked controls.
    /// </summary>
    public int plane_id = 0;
    public plane_sys plane_sys;

    public GameObject upgrade_button;
    public GameObject upgrade_bar;

    public GameObject mission_bar;
    public UILabel mission_stage_uilabel;
    public GameObject[] mission_lock;
    public GameObject[] mission_complete;
    public GameObject[] stage_lock;
    public UILabel[] stage_complete_uilabel;

	/// <summary>
	/// Stage index chosen in ui_select_stage; ui_select_mission combines it with a slot 0–11 as
	/// select_stage*12 + slot.
	/// </summary>
	public int select_stage = 0;
	
	public UILabel[] boss_coin_uilabel;

    //upgrade
    public UILabel up_mg_uilabel;
    public UILabel up_mg_lv_uilabel;
    public UILabel up_mg_price_uilabel;
    public UILabel up_sg_uilabel;
    public UILabel up_sg_lv_uilabel;
    public UILabel up_sg_price_uilabel;
    
    public UILabel up_sn_uilabel;
    public UILabel up_sn_lv_uilabel;
    public UILabel up_sn_price_uilabel;

    public UILabel up_armor_uilabel;
    public UILabel up_armor_lv_uilabel;
    public UILabel up_armor_price_uilabel;
    public UILabel up_speed_uilabel;
    public UILabel up_speed_lv_uilabel;
    public UILabel up_speed_price_uilabel;
    public UILabel up_energy_uilabel;
    public UILabel up_energy_lv_uilabel;
    public UILabel up_energy_price_uilabel;
    public GameObject up_mg;
    public GameObject up_sg;
    public GameObject up_sn;
    public GameObject up_hp;
    public GameObject up_spd;
    public GameObject up_eng;
    public GameObject up_missile;
    public UILabel up_missile_uilabel;
    public UILabel up_missile_lv_uilabel;
    public UILabel up_missile_price_uilabel;

  	public IEnumerator Start ()
  	{
        // A zero in loading.plane_id counts as unset, so coming back with plane 0 selected falls
        // back to the saved owned index.
        if (loading.plane_id !=0) plane_id=loading.plane_id;
        else plane_id = PlayerPrefs.GetInt("plane_id");

        // Both bars start hidden; startbar appears after the wait at the end of this coroutine.
        mainbar.SetActive(false);
	    startbar.SetActive(false);
        
        money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
        // refresh_plane has to run after plane_id is chosen, since it spawns and prices that
        // plane.
        refresh_plane();
		refresh_stage();

        // Rating state is 0 when not yet asked, 1 once sent to rate, and 2 when settled. A 1 here
        // means ui_go_rating stopped before its one-second wait ended, so the 2000 reward is paid
        // now and the state set to 2, which keeps it from being paid twice.
        if (PlayerPrefs.GetInt("rating") == 1)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 2000);
            PlayerPrefs.SetInt("rating", 2);
            money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
        }

        // Stores the first launch time once; any saved string of two or more characters is kept.
        if (PlayerPrefs.GetString("game_start_time").Length < 2)
        {
            PlayerPrefs.SetString("game_start_time", System.DateTime.Now.ToString());
            print(PlayerPrefs.GetString("game_start_time"));
        }
        else
        {
            print(PlayerPrefs.GetString("game_start_time"));
        }

        System.TimeSpan start_time_ = System.DateTime.Now - System.DateTime.Parse("5/28/2014 1:00:00 AM", System.Globalization.CultureInfo.InvariantCulture);

		// loading.gamestart is static, so the longer 2.5 s wait happens only on the first menu
		// visit in a session and later visits wait 1 s.
		if (!loading.gamestart)
		{
			yield return new WaitForSeconds(2.5f);
			startbar.SetActive(true);
			loading.gamestart = true;
		}
		else
		{
			yield return new WaitForSeconds(1);
			startbar.SetActive(true);
		}
        
  	}
  	
	public void Update ()
	{
	    
	}
	
	
	/// <summary>
	/// Each of these link methods opens a fixed external address and changes no saved state.
	/// </summary>
	public void ui_ad_01()
	{
	    Application.OpenURL("https://play.google.com/store/apps/details?id=com.belrora.worldofbattleship");
	}
	public void ui_ad_02()
	{
	    Application.OpenURL("https://play.google.com/store/apps/details?id=com.bog.warplane");
	}
	public void ui_ad_04()
	{
	    Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorvavo.worldtank");
	}

    public void ui_more_game()
	{
	    Application.OpenURL("https://play.google.com/store/apps/developer?id=LorvaVo");
	}
     
	/// <summary>
	/// Sets rating to 1 before leaving the app, so if the wait below never finishes, Start pays the
	/// reward on the next menu load; otherwise it is paid here after one second.
	/// </summary>
	public IEnumerator ui_go_rating ()
	{
        PlayerPrefs.SetInt("rating", 1);
		rating_bar.SetActive(false);
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.lorvavo.callofmodernairwar3d");
		
		yield return new WaitForSeconds(1);
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") + 2000);
        PlayerPrefs.SetInt("rating", 2);
        money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
	}
 
  	/// <summary>
  	/// Settles the prompt without a reward, so ui_next no longer raises rating_bar.
  	/// </summary>
  	public void ui_no_rating ()
  	{
        PlayerPrefs.SetInt("rating", 2);
		rating_bar.SetActive(false);
  	}

	/// <summary>
	/// ui_go_ace and ui_go_mission differ only in loading.acefight; both pass the shown plane_id.
	/// </summary>
	public void ui_go_ace ()
	{
	    loading.plane_id = plane_id;
		loading.acefight = true;
		loading.levelname = "test";
		Application.LoadLevel("loading");
	}

	public void ui_go_mission ()
	{
        loading.acefight = false;
        loading.plane_id = plane_id;
        loading.levelname = "test";
        Application.LoadLevel("loading");
	}
	
	/// <summary>
	/// Stage i unlocks once i*12 missions are cleared, and its counter shows the cleared missions
	/// inside that stage clamped to 0–12. With "mission" = 15, stages 0 and 1 unlock and stage 2
	/// stays locked; stage 1 shows "3 / 12" from clamp(15 - 12, 0, 12).
	/// </summary>
	public void refresh_stage()
	{
		
		for (int i = 0 ; i < stage_lock.Length ; ++i)
		{
			if (PlayerPrefs.GetInt("mission") >= ((i) *12))
			    stage_lock[i].SetActive(false);
			else
				stage_lock[i].SetActive(true);

			int complete_count  = Mathf.Clamp((PlayerPrefs.GetInt("mission") - i *12 ),0,12);
		    stage_complete_uilabel[i].text = complete_count.ToString() + " / 12";

		}
	}

    /// <summary>
    /// Compares the cleared count with each slot's absolute index id*12 + i: a positive difference
    /// means cleared, zero marks the next playable mission and negative means locked. With
    /// "mission" = 15 and id = 1, slots 0–2 are cleared, slot 3 is open and slots 4–11 are locked.
    /// mission_lock and mission_complete need at least 12 entries.
    /// </summary>
    public void refresh_mission(int id)
    {
        mission_stage_uilabel.text = "STAGE - " + (id + 1).ToString();

        for (int i = 0; i < 12; i++)
        {

            if ((PlayerPrefs.GetInt("mission") - (id * 12 + i)) > 0)
            {
                
                mission_lock[i].SetActive(false);
                mission_complete[i].SetActive(true);
            }
            else  if ((PlayerPrefs.GetInt("mission") - (id * 12 + i)) == 0)
            {
                mission_lock[i].SetActive(false);
                mission_complete[i].SetActive(false);
            }
			else
            {
                mission_lock[i].SetActive(true);
                mission_complete[i].SetActive(false);
            }
        }
		
		// Boss rewards grow linearly with the stage, so stage 1 shows +6000 and +10000.
		boss_coin_uilabel[0].text = "+" + (3000 + id*3000);
		boss_coin_uilabel[1].text = "+" + (5000 + id*5000);
    }
    
    /// <summary>
    /// Uses the same unlock rule as refresh_stage; a locked stage only plays no_sound.
    /// </summary>
    public void ui_select_stage(int id)
    {
        if (PlayerPrefs.GetInt("mission") >= ((id) * 12))
        {
            mission_bar.SetActive(true);
            select_stage = id;
            refresh_mission(id);
        }
        else
        {
			AudioSource.PlayClipAtPoint(no_sound, Vector3.zero);
        }
    }

    /// <summary>
    /// id is a slot 0–11 inside select_stage; cleared missions and the next open one launch, and
    /// later slots do nothing.
    /// </summary>
    public void ui_select_mission(int id)
    {
		print("select mission- " + id);
			if ((PlayerPrefs.GetInt("mission") - (select_stage*12 + id)) >=0)
			{
            loading.acefight = false;
            loading.plane_id = plane_id;
            loading.levelname = "test";
			
            loading.select_mission = (select_stage*12 + id);
			loading.select_stage = select_stage;
			
			// Slots 5 and 11 are the two boss missions, matching the two reward labels set in
			// refresh_mission.
			if (id == 5)
			    loading.bosstype = 1;
			else if (id == 11)
				loading.bosstype = 2;
			else
				loading.bosstype = 0;
			
            Application.LoadLevel("loading");				
			}

    }
 	
	/// <summary>
	/// Charges the shown plane's price and saves plane_id as the new highest owned index, which
	/// makes ownership a prefix of plane indices. refresh_plane shows plane_buy only for the plane
	/// directly after the owned range.
	/// </summary>
	public void ui_buy ()
	{
		if (PlayerPrefs.GetInt("money")>=plane_price_all[plane_id])
		{
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money") - plane_price_all[plane_id]);
		PlayerPrefs.SetInt("plane_id",plane_id);
		money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
        AudioSource.PlayClipAtPoint(buy_sound, Vector3.zero);
		refresh_plane();
		}
		else
		{
			AudioSource.PlayClipAtPoint(no_sound, Vector3.zero);
		}
	}
	
	/// <summary>
	/// Adds the given amount straight to the saved balance and refreshes the label.
	/// </summary>
	public void ui_com_iap (int coins)
	{
		PlayerPrefs.SetInt("money",PlayerPrefs.GetInt("money") + coins);
        money_uilabel.text = PlayerPrefs.GetInt("money").ToString();		
	}

    /// <summary>
    /// Each stat shows its base value from plane_sys or plane_info scaled by level, and its next
    /// price is plane price * 0.075 * (level + 1). A level-2 upgrade on a 10000-coin plane costs
    /// 10000 * 0.075 * 3 = 2250, and a weapon at level 8 deals 1.2 times its base damage. plane_sys
    /// has to be set by refresh_plane first.
    /// </summary>
    public void refresh_upgrade_bar()
    {
        string obj = "";

         obj="mg";
        
		// Machine-gun text shows per-shot damage times the number of weapon_fire entries.
		up_mg_uilabel.text = (plane_sys.machinegun_damage * (1+0.025f * PlayerPrefs.GetInt("lv" + plane_id + obj))).ToString("f1") + " * " + plane_sys.machinegun_sys.weapon_fire.Length.ToString();
        up_mg_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_mg_price_uilabel.text = (plane_price_all[plane_id] *0.075f*(PlayerPrefs.GetInt("lv" + plane_id + obj)+1)).ToString("f0");
       

        obj="sg";
        
		up_sg_uilabel.text = (plane_sys.shootgun_damage * (1+0.025f * PlayerPrefs.GetInt("lv" + plane_id + obj))).ToString("f0");
        up_sg_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_sg_price_uilabel.text = (plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj) + 1)).ToString("f0");
       

        obj="sn";
        
		up_sn_uilabel.text = (plane_sys.sniper_damage * (1+0.025f * PlayerPrefs.GetInt("lv" + plane_id + obj))).ToString("f0");
        up_sn_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_sn_price_uilabel.text = (plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj) + 1)).ToString("f0");
        
		plane_info planeinfo=(plane_info)plane_sys.gameObject.GetComponent("plane_info");

        obj="armor";
        
		up_armor_uilabel.text = (planeinfo.max_hp* (1+0.025f * PlayerPrefs.GetInt("lv" + plane_id + obj))).ToString("f0");
        up_armor_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_armor_price_uilabel.text = (plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj) + 1)).ToString("f0");

        
        obj="speed";
        
		// Speed grows by 1.8% and energy by 1.5% per level, against 2.5% for the other stats.
		up_speed_uilabel.text = (plane_sys.plane_speed * (1+0.018f * PlayerPrefs.GetInt("lv" + plane_id  + obj))).ToString("f1");
        up_speed_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_speed_price_uilabel.text = (plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj) + 1)).ToString("f0");

        obj="energy";
        
		up_energy_uilabel.text = (plane_sys.plane_enegy_max * (1+0.015f * PlayerPrefs.GetInt("lv" + plane_id  + obj))).ToString("f2");
        up_energy_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_energy_price_uilabel.text = (plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj) + 1)).ToString("f0");

		obj="missile";
		
		up_missile_uilabel.text = (plane_sys.missile_damage * (1+ (0.025f * PlayerPrefs.GetInt("lv" + plane_id + obj)))).ToString("f1") + " * " + plane_sys.missile_count.ToString();
		up_missile_lv_uilabel.text = "LV." + PlayerPrefs.GetInt("lv" + plane_id + obj);
        up_missile_price_uilabel.text = (plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj)+1)).ToString("f0");

        // Upgrade buttons hide at level 8, which caps the levels ui_upgrade can be asked for from
        // this menu; a weapon the plane lacks hides its button at any level.
        if (plane_sys.shootgun_sys)
        {
            up_sg.SetActive(true);
            if (PlayerPrefs.GetInt("lv" + plane_id + "sg") < 8)
                up_sg.SetActive(true);
            else
                up_sg.SetActive(false);
        }
        else
        {
            up_sg.SetActive(false);
        }

        if (plane_sys.sniper_sys )
        {
            up_sn.SetActive(true);
            if (PlayerPrefs.GetInt("lv" + plane_id + "sn") < 8)
                up_sn.SetActive(true);
            else
                up_sn.SetActive(false);
        }
        else
        {
            up_sn.SetActive(false);
        }
        

		if (plane_sys.missile_con)
		{
			up_missile.SetActive(true);
			if (PlayerPrefs.GetInt("lv" + plane_id + "missile") < 8)
				up_missile.SetActive(true);
			else
				up_missile.SetActive(false);
		}
		else
		{
			up_missile.SetActive(false);
		}
		
        if (PlayerPrefs.GetInt("lv" + plane_id + "mg") < 8)
            up_mg.SetActive(true);
        else
            up_mg.SetActive(false);

        if (PlayerPrefs.GetInt("lv" + plane_id + "armor") < 8)
            up_hp.SetActive(true);
        else
            up_hp.SetActive(false);

        if (PlayerPrefs.GetInt("lv" + plane_id + "speed") < 8)
            up_spd.SetActive(true);
        else
            up_spd.SetActive(false);
             if (PlayerPrefs.GetInt("lv" + plane_id + "energy") < 8)
            up_eng.SetActive(true);
        else
            up_eng.SetActive(false);
    }
    
    /// <summary>
    /// Order matters here: plane_sys is replaced first, then refresh_upgrade_bar writes the up_*
    /// labels, and only then are those labels copied to the summary. Moving the copies earlier
    /// would show the previous plane's stats.
    /// </summary>
    public void refresh_plane()
    {
        plane_sys = born_enemy.born_plane( plane_id );
		
		refresh_upgrade_bar();
		
		machinrgun_uilabel.text = up_mg_uilabel.text;
		
        if (plane_sys.shootgun_sys)
            {
			shootgun_uilabel.text = up_sg_uilabel.text;
			shootgun_no.SetActive(false);
			}
        else
			{
			shootgun_uilabel.text = "0";
            shootgun_no.SetActive(true);
			}

        if (plane_sys.sniper_sys)
		{
			sniper_uilabel.text = up_sn_uilabel.text;
            sniper_no.SetActive(false);
		}
        else
		{
			sniper_uilabel.text = "0";
            sniper_no.SetActive(true);
		}
            
		if (plane_sys.missile_con)
		{
			missile_uilabel.text = up_missile_uilabel.text;
			missile_no.SetActive(false);
		}
        else
		{
			missile_uilabel.text = "0";
            missile_no.SetActive(true);
		}
		
        plane_name_uilabel.text = plane_name_all[plane_id];

		armor_uilabel.text = up_armor_uilabel.text;
		speed_uilabel.text = up_speed_uilabel.text;
		energy_uilabel.text = up_energy_uilabel.text;
		
		// Planes at or below the saved index are owned, the next one is buyable and shows its
		// price, and any plane beyond that stays locked. Both non-owned cases also close
		// upgrade_bar.
		if (plane_id <= PlayerPrefs.GetInt("plane_id"))
		{
			plane_buy.SetActive(false);
			plane_lock.SetActive(false);
			button_mission.SetActive(true);
			upgrade_button.SetActive(true);
		}
		else if (plane_id == PlayerPrefs.GetInt("plane_id")+1)
		{
			plane_buy.SetActive(true);
			plane_lock.SetActive(false);
			button_mission.SetActive(false);
			plane_price_uilabel.text = plane_price_all[plane_id].ToString();
			upgrade_button.SetActive(false);
			upgrade_bar.SetActive(false);
		}
		else 
		{
			plane_buy.SetActive(false);
			plane_lock.SetActive(true);
			button_mission.SetActive(false);
			upgrade_button.SetActive(false);
			upgrade_bar.SetActive(false);
		}

    }
    
    /// <summary>
    /// Clamps at the last plane instead of wrapping. Browsing forward also raises rating_bar once
    /// at least four missions are cleared and the prompt is still unanswered.
    /// </summary>
    public void ui_next ()
    {
		
        plane_id++;
        if (plane_id == born_enemy.player_all.Length)
        {
            plane_id = born_enemy.player_all.Length - 1;
        }
        

		if (PlayerPrefs.GetInt("rating") == 0 && PlayerPrefs.GetInt("mission") >= 4)
		{
			rating_bar.SetActive(true);
		}
		
		refresh_plane();
    }
    
    /// <summary>
    /// Clamps at plane 0 instead of wrapping.
    /// </summary>
    public void ui_pre()
    {
        plane_id--;
        if (plane_id == -1)
        {
            plane_id = 0;
        }

        refresh_plane();
    }
	
	public void ui_quit()
	{
		Application.Quit();
	}
	
    public void ui_help()
    {
		loading.levelname = "help";
		Application.LoadLevel("loading");
    }

    /// <summary>
    /// id maps to the same stat tags as refresh_upgrade_bar, and the price uses that method's
    /// formula cast to int.
    /// </summary>
    public void ui_upgrade(int id)
    {
        int price = 0;

        string obj = "";
		
        if (id == 0)
            obj = "mg";
        else if (id == 1)
            obj = "sg";
        else if (id == 2)
            obj = "sn";
        else if (id == 3)
            obj = "armor";
        else if (id == 4)
            obj = "speed";
        else if (id == 5)
            obj = "energy";
		else if (id == 6)
            obj = "missile";

        price = (int)(plane_price_all[plane_id] * 0.075f * (PlayerPrefs.GetInt("lv" + plane_id + obj) + 1));

        // Too little money does nothing, not even a sound. On success the level key goes up by one
        // and refresh_plane rebuilds all stat labels.
        if (PlayerPrefs.GetInt("money") >= price)
        {
            PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money") - price);
            PlayerPrefs.SetInt("lv" + plane_id + obj, PlayerPrefs.GetInt("lv" + plane_id + obj) + 1);
            
            refresh_plane();
            
            money_uilabel.text = PlayerPrefs.GetInt("money").ToString();
        }

    }	
}
