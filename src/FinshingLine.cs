/*
 * Runs the level clock and the finish. Update adds whole seconds into PlayerPrefs "Seconds" and
 * "Minutes". When the player enters a trigger tagged "FinishingLine", the level's coin payout is
 * added to "Earnings", the next level is unlocked, and the win panel is filled with the crash
 * count, total time, a time bonus and three fill bars. The player's first entry also freezes the
 * game through Time.timeScale and, unless ads are unlocked, logs "GameWin" and calls the
 * level-completed ad. onceAd limits both to one finish per instance.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.UI;
public class FinshingLine : MonoBehaviour {

	public GameObject winPanel;
	public Text timer;
	public Text crash;
	public Text reward;

	public Image timer_yellowbar;
	public Image crash_yellowbar;
	public Image reward_yellowbar;


	float seconds;
	int car_crash;
	public float minutes;
	float reward_division;

	bool onceAd;
	/// <summary>
	/// Carries the fraction of a second left over between frames so no time is lost; 0.98 plus 0.05
	/// leaves 0.03.
	/// </summary>
	float elapsed;
	public void Start()
	{
		car = GameObject.FindGameObjectWithTag ("Player");
		onceAd = true;
	}

	// The level timer: each whole second of game time goes into "Seconds", which rolls into
	// "Minutes" at 60.
	public void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= 1f)
		{
			elapsed -= 1f;
			PlayerPrefs.SetInt ("Seconds", PlayerPrefs.GetInt ("Seconds") + 1);
			if (PlayerPrefs.GetInt ("Seconds") == 60)
			{
				PlayerPrefs.SetInt ("Seconds", 0);
				PlayerPrefs.SetInt ("Minutes", PlayerPrefs.GetInt ("Minutes") + 1);
			}
		}
	}

	public GameObject car;
	public void OnTriggerEnter(Collider col)
	{
		
		// Requires onceAd to still be true, so it must run before the block below clears it.
		if (gameObject.tag == "FinishingLine" && col.gameObject.tag == "Player" && onceAd == true)
		{




			// Level n pays 500 × n coins, records that payout in "current" and unlocks "Level"
			// n+1. A level number outside 1 to 10 pays nothing but still opens the win panel.
			int display_level = PlayerPrefs.GetInt ("LevelNumber");
			if (display_level == 1)
			{
				PlayerPrefs.SetInt("Earnings",500+ PlayerPrefs.GetInt ("Earnings"));
				// current keeps this win's base payout.
				PlayerPrefs.SetInt("current",500);
				PlayerPrefs.SetInt ("Level2", 1);
			}
			if (display_level == 2)
			{
				PlayerPrefs.SetInt("Earnings",1000+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level3", 1);
				PlayerPrefs.SetInt("current",1000);
			}
			if (display_level ==3)
			{
				PlayerPrefs.SetInt("Earnings",1500+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level4", 1);
				PlayerPrefs.SetInt("current",1500);
			}
			if (display_level ==4)
			{
				PlayerPrefs.SetInt ("Level5",1);
				PlayerPrefs.SetInt("Earnings",2000+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt("current",2000);
			}
			if (display_level ==5)
			{
				PlayerPrefs.SetInt("Earnings",2500+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level6", 1);
				PlayerPrefs.SetInt("current",2500);
			}
			if (display_level ==6)
			{
				PlayerPrefs.SetInt("Earnings",3000+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level7", 1);
				PlayerPrefs.SetInt("current",3000);
			}
			if (display_level ==7)
			{
				PlayerPrefs.SetInt("Earnings",3500+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level8", 1);
				PlayerPrefs.SetInt("current",3500);
			}
			if (display_level ==8)
			{
				PlayerPrefs.SetInt("Earnings",4000+ PlayerPrefs.GetInt ("Earnings"));

				PlayerPrefs.SetInt ("Level9", 1);
				PlayerPrefs.SetInt("current",4000);
			}
			if (display_level ==9)
			{
				
				PlayerPrefs.SetInt("Earnings",4500+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level10", 1);
				PlayerPrefs.SetInt("current",4500);
			}
			if (display_level ==10)
			{			
				PlayerPrefs.SetInt("Earnings",5000+ PlayerPrefs.GetInt ("Earnings"));
				PlayerPrefs.SetInt ("Level11", 1);
				PlayerPrefs.SetInt("current",5000);				
			}


			winPanel.SetActive(true);
			admob.Admob.Instance ().removeBanner ("defaultBanner");
			if (car.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer == false) {
				if (car.GetComponent<RCCCarControllerV2> ().steeringWheelControl == true) {
					car.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
				}
			}

			// The crash count collected by CollisionDetected is shown here and reset to 0 a few
			// lines on, after its bar is drawn.
			car_crash = PlayerPrefs.GetInt ("Car_crash");
			crash.text = car_crash.ToString ();
			 seconds = PlayerPrefs.GetInt ("Seconds");
			 minutes = PlayerPrefs.GetInt ("Minutes");
				// Converts to total seconds first: 1 minute 20 seconds becomes 80, which is over
				// 70 and gives a bonus of 176.
				if (minutes > 0) {
					
						minutes = (minutes * 60);
						seconds = minutes + seconds;
						// Over a minute the bonus is 235 up to 70 s, as above 58 s, 176 above 70 s and
						// 139 above 95 s.
						reward_division = 23.5f;
						reward_division = reward_division * 10;
						if (seconds > 70) {
								
								reward_division = 17.6f;
								reward_division = reward_division * 10;
								
						}
						if (seconds > 95) {
								
								reward_division = 13.9f;
								reward_division = reward_division * 10;
						}
				} else {
						
						// Under a minute the bonus falls as time rises: 1120 up to 15 s down to
						// 235 above 58 s.
						if (seconds <= 15) {
								reward_division = 112.0f;
								reward_division = reward_division * 10;
								
						}
						// These checks run in order and each later match overwrites the earlier
						// one, so 50 s passes 15, 30 and 45 and ends at 378.
						if (seconds > 15) {
								
								reward_division = 74.2f;
								reward_division = reward_division * 10;
						}
						if (seconds > 30) {
								
								reward_division = 59.1f;
								reward_division = reward_division * 10;
						}
						if (seconds > 45) {
								
								reward_division = 37.8f;
								reward_division = reward_division * 10;
						}
						if (seconds > 58) {
								
								reward_division = 23.5f;
								reward_division = reward_division * 10;
						}
				}
				// Shown as whole seconds, since both parts came from integers.
				timer.text = seconds.ToString ();




				
				// The bars scale on 100: 75 seconds fills 0.75 and 5 crashes fill 0.05.
				timer_yellowbar.fillAmount = seconds / 100f;
				crash_yellowbar.fillAmount = PlayerPrefs.GetInt ("Car_crash") / 100f;
				PlayerPrefs.SetInt ("Car_crash", 0);
				reward.text = reward_division.ToString ();

				// The text keeps the full bonus; only the bar value is scaled. A bonus above 1000
				// (only 1120) is divided by 1000, so 1120 fills 1.12. Any other bonus is divided
				// by 500, so 378 fills 0.756 and 235 fills 0.47.
				if (reward_division > 1000) {
						reward_division = reward_division / 1000;
				} else {
						reward_division = (reward_division / 500);
				}
			

				// Fill amounts are clamped to 1.
				reward_yellowbar.fillAmount = reward_division;

		}

		// Runs on the player's first entry, whatever this object's tag.
		if (onceAd == true && col.gameObject.tag == "Player") {
			onceAd = false;

			// A time scale of 0 makes Time.deltaTime 0, so the clock in Update stops at the
			// finish.
			Time.timeScale = 0;
			if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {

				admob.Admob.Instance ().removeBanner ("defaultBanner");
				Dictionary<string, object> levelData = new Dictionary<string, object> ();
				levelData.Add ("Level", PlayerPrefs.GetInt ("LevelCount"));
				Analytics.CustomEvent ("GameWin", levelData);
				LanteVexADS.LevelCompletedAD ();
			}
		}

	}
}
