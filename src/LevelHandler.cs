/*
 * Runs a driving level with ads and a crash-restart counter. Start resets the time scale and the
 * stored crash flag, turns on the car picked by Car_SelectionHandler.carSelected and aims the
 * camera at it, and shows a top banner unless the ADSUNLOCK pref is 1. Pause freezes time with
 * Time.timeScale and swaps in a larger banner. Resume and the leave and restart buttons undo that
 * and reset FallDetect.countCrash. The steering field carries a wheel-to-tilt switch across a
 * pause so that resume can put it back.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using admob;

public class LevelHandler : MonoBehaviour {

    public GameObject _PauseCanvas;
    public GameObject _WinningCanvas;
    public GameObject losingCanvas;
    public GameObject webParent;
    public GameObject[] cars;

    public GameObject RccCamera;
    int cameraCounter;
    public static int carcrash;
    public GameObject RccCanvas;
    /// <summary>
    /// True only between a pause that turned wheel control into tilt and the resume that follows
    /// it.
    /// </summary>
    bool steering;
   

    void Start()
    {
        
        // GetInt returns 0 for a missing key, so ads stay on until ADSUNLOCK is saved as exactly
        // 1. This removal clears a banner left from the previous scene before Start shows a new
        // one at its end.
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }

        // Time.timeScale is global and pause sets it to 0, so it is reset here in case a frozen
        // value carries over into this scene.
        Time.timeScale = 1;
        PlayerPrefs.SetInt("Car_crash", 0);

        cameraCounter = 1;
        // Case 4 turns off cars 0–3 and follows cars[4], so the array needs a fifth entry when
        // that choice can occur. Other values match no case and leave the scene as it was set up.
        switch(Car_SelectionHandler.carSelected)
        {
            case 0:
                cars[0].SetActive(true);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
                
                RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[0].transform;
                break;

            case 1:
                cars[0].SetActive(false);
                cars[1].SetActive(true);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
                 
                RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[1].transform;
                break;
            case 2:
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(true);
                cars[3].SetActive(false);
               
                RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[2].transform;
                break;

            case 3:
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(true);
               
                RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[3].transform;
                break;

            case 4:
                cars[0].SetActive(false);
                cars[1].SetActive(false);
                cars[2].SetActive(false);
                cars[3].SetActive(false);
               
                RccCamera.GetComponent<RCCCarCamera>().playerCar = cars[4].transform;
                break;
        }

        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        }

    }

    //Buttons 
    public void RCCPanel_PauseButton()
    {
        // A scale of 0 stops time-scaled movement and physics while the panel is open. UI clicks
        // still work.
        Time.timeScale = 0f;
        // Only wheel mode with tilt off is swapped. Tilt or button mode is left as it is and
        // steering stays false, so resume then changes nothing.
        if(!cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer && cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl)
        {
            cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(false);
            RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(false);
            cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            RccCanvas.GetComponent<RCCMobileButtons>().brakeButton.transform.position = new Vector3(-745f, -15f, 0f);
            steering = true;
        }
        // Replaces the top banner with a medium rectangle at the top left and shows webParent with
        // it; resume reverses both.
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
            webParent.SetActive(true);
            Admob.Instance().showBannerRelative(AdSize.MediumRectangle, AdPosition.TOP_LEFT, 0, "defaultBanner");
            LanteVexADS.PauseGameAD();
        }
        _PauseCanvas.SetActive(true);
    }
    public void PausePanel_ResumeButton()
    {
        Time.timeScale = 1f;
        // Restores wheel control the same way Steering_Switching does, then clears the flag so a
        // second resume does nothing.
        if (steering)
        {
            steering = false;
            cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(false);
            RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(false);
            cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }

        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
            webParent.SetActive(false);
            Admob.Instance().showBannerRelative(AdSize.SmartBanner, AdPosition.TOP_CENTER, 0, "defaultBanner");
           
        }
        // The crash count is cleared on every resume.
        FallDetect.countCrash = 0;
        _PauseCanvas.SetActive(false);
    }
    public void PausePanel_MainMenuButton()
    {
        Time.timeScale = 1;
        FallDetect.countCrash = 0;
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
        LoadingScreen.loadingVariable = 1;
        // Loads build index 3 directly, while the winning panel's main-menu button loads
        // "LoadingScene" by name.
        Application.LoadLevel(3);
        _PauseCanvas.SetActive(false);
    }
    public void PausePanel_RestartButton()
    {
        Time.timeScale = 1;
        FallDetect.countCrash = 0;
        // The banner is removed here whatever ADSUNLOCK holds.
        Admob.Instance().removeBanner("defaultBanner");
        // countCrash was just set to 0, so Restart_level raises it to 1 and the level reloads.
        Restart_level();
        _PauseCanvas.SetActive(false);
    }

    //다시 시작
    public void Restart_level()
    {
        Admob.Instance().removeBanner("defaultBanner");
        // The reload is skipped only when this increment makes the count exactly 3. Example: from
        // 0 or 1 the count becomes 1 or 2 and the level reloads; from 2 it becomes 3 and nothing
        // loads; from 3 it becomes 4 and the level reloads again.
        FallDetect.countCrash++;
        if(FallDetect.countCrash != 3)
        {
            Application.LoadLevel(onTriger.SceneNumber);
        }
        
    }
    public void WinningCanvas_NextButton()
    {
        FallDetect.countCrash = 0;
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
        // A missing LevelNumber reads as 0, so the first Next saves 1. Scene index 3 then loads
        // with the raised number already stored.
        PlayerPrefs.SetInt("LevelNumber", PlayerPrefs.GetInt("LevelNumber") + 1);
        
        Application.LoadLevel(3);
    }
    public void WinningCanvas_MainMenuButton()
    {
        FallDetect.countCrash = 0;
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
        LoadingScreen.loadingVariable = 1;
        SceneManager.LoadScene("LoadingScene");
    }


    
    public void Camera_Switching()
    {
        
        cameraCounter++;
        if (cameraCounter == 1)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 3f;
            RccCamera.GetComponent<RCCCarCamera>().height = 1f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0f;
            RccCamera.GetComponent<RCCCarCamera>().rotationDamping = 3f;
        }
        if (cameraCounter == 2)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 2f;
            RccCamera.GetComponent<RCCCarCamera>().height = 1f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0f;
            RccCamera.GetComponent<RCCCarCamera>().rotationDamping = 3f;
        }
        if (cameraCounter == 3)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 0.2f;
            RccCamera.GetComponent<RCCCarCamera>().height = 0.75f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0.75f;
            // This is the closest view. rotationDamping keeps 3f from the earlier presets, and the
            // reset to 0 makes the next press pick preset 1.
            cameraCounter = 0;
        }
    }

    public void Steering_Switching()
    {
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(false);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(false);
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
    }
    public void Accelerometer_Switching()
    {
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(false);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(false);
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
        // Tilt mode moves the brake button to the same fixed world position that the pause swap
        // uses.
        RccCanvas.GetComponent<RCCMobileButtons>().brakeButton.transform.position = new Vector3(-745f, -15f, 0f);
    }
    public void Buttons_Switching()
    {
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(true);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(true);
    }

    /// <summary>
    /// These handlers for losingCanvas mirror the pause-panel ones and also hide that canvas.
    /// </summary>
    public void PausePanel1_MainMenuButton()
    {
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
        FallDetect.countCrash = 0;
        losingCanvas.SetActive(false);
        LoadingScreen.loadingVariable = 1;
        SceneManager.LoadScene("LoadingScene");
    }
    public void PausePanel1_RestartButton()
    {
        if (PlayerPrefs.GetInt("ADSUNLOCK") != 1)
        {
            Admob.Instance().removeBanner("defaultBanner");
        }
        // Same reset-then-increment as PausePanel_RestartButton, so the count reaches 1 and the
        // level reloads.
        FallDetect.countCrash = 0;
            Restart_level();
            losingCanvas.SetActive(false);
    }
    public void OpenCar()
    {
        // Passes a fixed store address to Application.OpenURL; the level itself keeps running.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.belbetia.car.wash.station");
    }
}
