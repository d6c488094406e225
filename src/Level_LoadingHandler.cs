/*
 * Drives the level-select screen. Unlock state lives in the PlayerPrefs keys Level2 to Level10,
 * where 1 means unlocked. Start and Update both hide the lock image of each unlocked level. Each
 * LevelN button checks its key. If the level is unlocked, it stores the level under LevelCount and
 * LevelNumber, logs a GameStart analytics event, removes the banner unless ads are unlocked, and
 * loads Car_Selection asynchronously. If it is locked, it opens the notification panel, which OnOk
 * closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;
using admob;

public class Level_LoadingHandler : MonoBehaviour
{
    /// <summary>
    /// locker[i] covers level i + 2, so locker[0] is Level2 and locker[8] is Level10; at least nine
    /// entries are needed.
    /// </summary>
    public Image[] locker;
    public GameObject[] LevelImagesColor;
    public GameObject _LevelCanvas, _NotificationPanel;
    public Text reward;

    public void Update()
    {


       
        // Checked every frame, so a key set while this screen is open hides its lock without a
        // reload. Example: Level5 saved as 1 disables locker[3]. Locks are only ever hidden here,
        // so a key set back to 0 shows no change until the scene loads again.
        if (PlayerPrefs.GetInt("Level2") == 1)
        {
            locker[0].enabled = false;
          
        }
        if (PlayerPrefs.GetInt("Level3") == 1)
        {
            locker[1].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level4") == 1)
        {
            locker[2].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level5") == 1)
        {
            locker[3].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level6") == 1)
        {
            locker[4].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level7") == 1)
        {
            locker[5].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level8") == 1)
        {
            locker[6].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level9") == 1)
        {
            locker[7].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level10") == 1)
        {
            locker[8].enabled = false;
        }
    }
    public void Start ()
    {
        // Level1 is written as 1 on every start. Level1() checks no key, so the first level never
        // depends on this value.
        PlayerPrefs.SetInt("Level1", 1);
      
        // Same lock pass as Update, run once when the scene starts.
        if (PlayerPrefs.GetInt("Level2") == 1)
        {
            locker[0].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level3") == 1)
        {
            locker[1].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level4") == 1)
        {
            locker[2].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level5") == 1)
        {
            locker[3].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level6") == 1)
        {
            locker[4].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level7") == 1)
        {
            locker[5].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level8") == 1)
        {
            locker[6].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level9") == 1)
        {
            locker[7].enabled = false;
        }
        if (PlayerPrefs.GetInt("Level10") == 1)
        {
            locker[8].enabled = false;
        }
        

    }
    /// <summary>
    /// Back button for level_loading scene
    /// </summary>
    public void BackButton()
    {
        // Shows the medium-rectangle banner at the top left before leaving, unless ads are
        // unlocked. It is not removed here.
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
        }
       // Loads build index 0.
       Application.LoadLevel(0);
    }
  
    public void Level1()
    {
        // Unlike the other level buttons there is no unlock check, so level 1 can always be
        // started.
        PlayerPrefs.SetInt("LevelCount", 1);
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
        // Every level button sends the event name "GameStart" with its level number under the key
        // "Level".
        Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 1 } });
        PlayerPrefs.SetInt("LevelNumber", 1);
        // The returned async operation is not kept, so nothing here waits for the load to finish.
        SceneManager.LoadSceneAsync("Car_Selection");

    }

	public void Level2 () {
        // A missing key reads as 0, so a level counts as locked until its key is saved as exactly
        // 1.
        if (PlayerPrefs.GetInt("Level2") == 1)
        { 
            PlayerPrefs.SetInt("LevelCount", 2);
         
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 2 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            Debug.Log("level2");
            // LevelNumber is the value that LevelHandler's winning Next button later raises by
            // one.
            PlayerPrefs.SetInt("LevelNumber", 2);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            // A locked level only shows the panel; no prefs change and no scene loads.
            _NotificationPanel.SetActive(true);
        }
	}

	public void Level3 () {
        Debug.Log("Level 3");
        if (PlayerPrefs.GetInt("Level3") == 1)
        { 
            PlayerPrefs.SetInt("LevelCount", 3);

            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 3 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 3);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
	}

	/// <summary>
	/// Each remaining level button repeats Level2's steps with its own number for the key,
	/// LevelCount, the analytics value and LevelNumber.
	/// </summary>
	public void Level4 () {
        if (PlayerPrefs.GetInt("Level4") == 1)
        {
            PlayerPrefs.SetInt("LevelCount", 4);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 4 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 4);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
    }

	public void Level5 () {
        if (PlayerPrefs.GetInt("Level5") == 1)
        {
            PlayerPrefs.SetInt("LevelCount", 5);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 5 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 5);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
	}

	public void Level6 () {
        if (PlayerPrefs.GetInt("Level6") == 1)
        {
            // LevelCount and LevelNumber both receive the same level number, here 6.
            PlayerPrefs.SetInt("LevelCount", 6);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 6 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 6);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
    }

	public void Level7 () {
        if (PlayerPrefs.GetInt("Level7") == 1)
        {
            PlayerPrefs.SetInt("LevelCount", 7);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 7 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 7);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
    }

	public void Level8 () {
        if (PlayerPrefs.GetInt("Level8") == 1)
        {
            // Same steps with 8; the banner removal is still skipped when ADSUNLOCK is 1.
            PlayerPrefs.SetInt("LevelCount", 8);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 8 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 8);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
    }

	public void Level9 () {
        if (PlayerPrefs.GetInt("Level9") == 1)
        {
            PlayerPrefs.SetInt("LevelCount", 9);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 9 } });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 9);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            _NotificationPanel.SetActive(true);
        }
    }

	public void Level10 () {
        if (PlayerPrefs.GetInt("Level10") == 1)
        {
            // Level10 is the last key that the lock passes in Start and Update check, matching
            // locker[8].
            PlayerPrefs.SetInt("LevelCount", 10);
            Analytics.CustomEvent("GameStart", new Dictionary<string, object>() { { "Level", 10} });
            if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
            {
                Admob.Instance().removeBanner("defaultBanner");
            }
            PlayerPrefs.SetInt("LevelNumber", 10);
            SceneManager.LoadSceneAsync("Car_Selection");
        }
        else
        {
            // Same notification as every other locked level; no level-specific message is set.
            _NotificationPanel.SetActive(true);
        }
    }


    /// <summary>
    /// Closes the panel that a locked level opened; nothing else changes.
    /// </summary>
    public void OnOk()
    {
        _NotificationPanel.SetActive(false);
    }

}
