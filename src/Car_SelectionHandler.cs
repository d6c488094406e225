/*
 * Runs the car selection screen. The forward and back buttons step one shared index through the
 * cars, showing one car model, its matching feature panel and a lock overlay for cars not yet
 * bought. Ownership is kept in PlayerPrefs as "car1" to "car4" set to 1, and coins are kept in
 * "Earnings". The play button does one of three things: it starts the race through "LoadingScene"
 * for an owned car, buys the car first when the coins cover its price, or opens the
 * insufficient-coins panel, which crossButton closes again.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Car_SelectionHandler : MonoBehaviour {

	/// <summary>
	/// car and feature always change together, so they stay equal; car indexes cars and feature
	/// indexes car_Features.
	/// </summary>
	private int car;
	private int feature;
	private int carlock;
	public Text Earnings;
	public int[] carPrices;
	public GameObject[] cars;
	public GameObject _CarSelectionPanel;
	/// <summary>
	/// Static copy of the chosen index, written only when play is pressed.
	/// </summary>
	public static int carSelected;
	public GameObject[] car_Features;
	public GameObject carLock;
	public GameObject Insufficient_coins;
	public Button[] buttons;
	public static int screen;
	int result;
	public Text YourEarnings;
	public Text RequiredFunds;
	public GameObject[] locks;
	public void Update()
	{
		// Re-read each frame so the shown balance follows any deduction made by a purchase.
		Earnings.text = PlayerPrefs.GetInt ("Earnings").ToString ();
	    	}
	public void Start () {

		// Clears the race clock that FinshingLine counts up during a level, so each run starts at
		// 0:00.
		PlayerPrefs.SetInt ("Seconds", 0);
		PlayerPrefs.SetInt ("Minutes", 0);
		Earnings.text = PlayerPrefs.GetInt ("Earnings").ToString ();
		car = 0;
		feature = 0;
		carlock = 0;
	

	}


	/// <summary>
	/// Hides the current car, features and lock, then advances one step, wrapping from 3 back to 0,
	/// and shows the new car and its features. The lock shows only for a car whose "carN" key is
	/// not 1, and car 0 never has one.
	/// </summary>
	public void carSelection_Overrated()
	{
		
	
		cars [car].SetActive (false);
		car_Features [car].SetActive (false);
		carLock.SetActive (false);

		if (car == 3 && feature ==3) 
		{
			car = 0;
			feature = 0;
			carLock.SetActive (false);
		}
		else
		{
			car++;
			feature++;	
		}
		switch(car)
		{
		case 0:
			carLock.SetActive(false);
			break;


		case 1:
			if(PlayerPrefs.GetInt("car1")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		case 2:
			if(PlayerPrefs.GetInt("car2")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		case 3:
			if(PlayerPrefs.GetInt("car3")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		case 4:
			if(PlayerPrefs.GetInt("car4")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		}



		cars [car].SetActive (true);

		car_Features [feature].SetActive (true);

	}

	/// <summary>
	/// Mirror of carSelection_Overrated: it steps back one, wrapping from 0 to 3, then redraws the
	/// lock, car and features the same way.
	/// </summary>
	public void carSelection_BackButton()
	{
		cars [car].SetActive (false);
		car_Features [car].SetActive (false);
		carLock.SetActive (false);

		car--;
		feature--;

		if (car < 0 && feature < 0) 
		{
			car = 3;
			feature = 3;
		}

	    switch(car)
		{
		case 0:
			carLock.SetActive(false);
			break;


		case 1:
			if(PlayerPrefs.GetInt("car1")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		case 2:
			if(PlayerPrefs.GetInt("car2")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		case 3:
			if(PlayerPrefs.GetInt("car3")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		case 4:
			if(PlayerPrefs.GetInt("car4")==1)
			{
				carLock.SetActive(false);
			}
			else
			{
				carLock.SetActive(true);
			}
			break;

		}

		

		cars [car].SetActive (true);

		car_Features [feature].SetActive (true);
	}

	public void carSelection_PlayButton()
	{


		// Cars 1 to 4 follow one flow. An owned car loads the race. An affordable car has its
		// price deducted, is marked owned and loads. Otherwise the shortfall panel opens.
		carSelected = car;

				if (carSelected == 0)
				{
					LoadingScreen.loadingVariable = 0;
				SceneManager.LoadSceneAsync ("LoadingScene");
				}

				if (carSelected == 1) {
						if (PlayerPrefs.GetInt ("car1") == 1) {
							LoadingScreen.loadingVariable = 0;
						SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							// A balance equal to the price is enough; 2000 coins against a price
							// of 2000 leaves 0.
							if (PlayerPrefs.GetInt ("Earnings") >= carPrices [1]) {
								PlayerPrefs.SetInt ("Earnings", PlayerPrefs.GetInt ("Earnings") - carPrices [1]);
								PlayerPrefs.SetInt ("car1", 1);
								LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
							} else {
								Insufficient_coins.SetActive (true);
								// Shortfall shown to the player: a price of 5000 with 3200 coins
								// gives 1800.
								result = carPrices [1] - PlayerPrefs.GetInt ("Earnings");
								RequiredFunds.text = result.ToString ();
								YourEarnings.text = PlayerPrefs.GetInt ("Earnings").ToString ();
								// The lock is hidden while the coins panel is up; crossButton
								// shows it again.
								carLock.SetActive (false);
							}
						}
					}
				if (carSelected == 2)
				{
						if (PlayerPrefs.GetInt ("car2") == 1) {
							LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							if (PlayerPrefs.GetInt ("Earnings") >= carPrices [2]) {
								PlayerPrefs.SetInt ("Earnings", PlayerPrefs.GetInt ("Earnings") - carPrices [2]);
								PlayerPrefs.SetInt ("car2", 1);
								LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							Insufficient_coins.SetActive (true);
							result = carPrices [2] - PlayerPrefs.GetInt ("Earnings");
							RequiredFunds.text = result.ToString ();
							YourEarnings.text = PlayerPrefs.GetInt ("Earnings").ToString ();
							carLock.SetActive (false);
						}
					}
				}
				if (carSelected == 3)
				{
						if (PlayerPrefs.GetInt ("car3") == 1) {
							LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							if (PlayerPrefs.GetInt ("Earnings") >= carPrices [3]) {
								PlayerPrefs.SetInt ("Earnings", PlayerPrefs.GetInt ("Earnings") - carPrices [3]);
								PlayerPrefs.SetInt ("car3", 1);
								LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							Insufficient_coins.SetActive (true);
							result = carPrices [3] - PlayerPrefs.GetInt ("Earnings");
							RequiredFunds.text = result.ToString ();
							YourEarnings.text = PlayerPrefs.GetInt ("Earnings").ToString ();
							carLock.SetActive (false);
						}
					}
				}
				if (carSelected == 4)
				{
						if (PlayerPrefs.GetInt ("car4") == 1) {
							LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							if (PlayerPrefs.GetInt ("Earnings") >= carPrices [4]) {
								PlayerPrefs.SetInt ("Earnings", PlayerPrefs.GetInt ("Earnings") - carPrices [4]);
								PlayerPrefs.SetInt ("car4", 1);
								LoadingScreen.loadingVariable = 0;
							SceneManager.LoadSceneAsync ("LoadingScene");
						} else {
							Insufficient_coins.SetActive (true);
							result = carPrices [4] - PlayerPrefs.GetInt ("Earnings");
							RequiredFunds.text = result.ToString ();
							YourEarnings.text = PlayerPrefs.GetInt ("Earnings").ToString ();
							carLock.SetActive (false);
						}
					}
				}
			
		

	}

	/// <summary>
	/// Undoes the shortfall panel state, restoring the lock that was hidden when it opened.
	/// </summary>
	public void crossButton()
	{
		carLock.SetActive (true);
		Insufficient_coins.SetActive (false);
	}
	public void OnBack()
 {
		// Players with "ADSUNLOCK" set to 1 skip the banner; for others the default banner is
		// removed and shown again at the top centre before the scene change.
		if (PlayerPrefs.GetInt ("ADSUNLOCK") != 1) {
			admob.Admob.Instance ().removeBanner ("defaultBanner");
			admob.Admob.Instance ().showBannerRelative (admob.AdSize.Banner, admob.AdPosition.TOP_CENTER, 0, "defaultBanner");
		}
		SceneManager.LoadScene ("level_Loading");
 }
}
