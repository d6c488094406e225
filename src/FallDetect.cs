/*
 * Handles the player falling into this trigger. Each fall adds to a static counter, and falls
 * below three reload the scene. On the third fall, Update shows the lose panel and turns off
 * steeringWheelControl when the car is not steering by accelerometer. For players without
 * "ADSUNLOCK" it also shows a medium banner, logs a "GameLose" event and calls the level-failed
 * ad, then returns the counter to 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Analytics;
using System.Collections.Generic;

public class FallDetect : MonoBehaviour {

	bool onceAd;

	public GameObject loosePanel;
	/// <summary>
	/// Static so it survives the scene reload that a fall triggers.
	/// </summary>
	public static int countCrash = 0;
	void Start () 
	{
		car = GameObject.FindGameObjectWithTag ("Player");
		onceAd = true;
	}

	public Text crashes;
	public GameObject car;
	// Update is called once per frame
	public void Update () 
	{
		// Remaining tries: after one fall this shows 2.
		crashes.text = (3 - countCrash).ToString ();
		if (countCrash == 3 && onceAd == true) 
		{
			onceAd = false;		
			loosePanel.SetActive(true);
			admob.Admob.Instance ().removeBanner ("defaultBanner");	
			if (car.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer == false) {
				if (car.GetComponent<RCCCarControllerV2> ().steeringWheelControl == true) {
					car.GetComponent<RCCCarControllerV2> ().steeringWheelControl = false;
				}
			}
			if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {

				admob.Admob.Instance ().removeBanner ("defaultBanner");
				admob.Admob.Instance ().showBannerRelative (admob.AdSize.MediumRectangle, admob.AdPosition.TOP_LEFT, 0, "defaultBanner");
				Dictionary<string, object> levelData = new Dictionary<string, object> ();
				levelData.Add ("Level", PlayerPrefs.GetInt ("LevelCount"));
				Analytics.CustomEvent ("GameLose", levelData);
				LanteVexADS.LevelFailedAD ();
			}
			countCrash = 0;

		}


	}
	public void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player") 
		{
			countCrash++;
			if(countCrash != 3)
			Application.LoadLevel (Application.loadedLevel);
		}

	}
}
