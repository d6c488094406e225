/*
 * Sets up a driving level. On start it turns on exactly one of four car objects, picked by the
 * static Car_SelectionHandler.carSelected, and points the camera's playerCar at it. The public
 * methods serve as UI button handlers: they toggle the pause and settings canvases, leave or
 * reload the level, cycle three camera presets through cameraCounter, and switch the chosen car
 * between wheel, tilt and left/right-button steering. Start and the steering switches both index
 * cars with carSelected, so that value must match the order of the array.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level1handler : MonoBehaviour {

  
    public GameObject _PauseCanvas;
    public GameObject _WinningCanvas;
	
    public GameObject settingCanvas;
	/// <summary>
	/// Needs at least four entries; index i must be the car that carSelected value i stands for.
	/// </summary>
	public GameObject[] cars;

    public GameObject RccCamera;
    /// <summary>
    /// Position in the camera-preset cycle; Start sets it to 1, so the first Camera_Switching call
    /// moves to preset 2.
    /// </summary>
    int cameraCounter;

    public GameObject RccCanvas;
    
    void Start () {

        cameraCounter = 1;
		// A carSelected outside 0–3 matches no branch, so the cars keep their scene activation and
		// the camera target stays as set in the scene.
		if(Car_SelectionHandler.carSelected == 0){
			cars [0].SetActive (true);
			cars [1].SetActive (false);
			cars [2].SetActive (false);
			cars [3].SetActive (false);
			RccCamera.GetComponent<RCCCarCamera> ().playerCar = cars [0].transform;
		}
		if(Car_SelectionHandler.carSelected == 1){
			cars [0].SetActive (false);
			cars [1].SetActive (true);
			cars [2].SetActive (false);
			cars [3].SetActive (false);
			RccCamera.GetComponent<RCCCarCamera> ().playerCar = cars [1].transform;
		}
		if(Car_SelectionHandler.carSelected == 2){
			cars [0].SetActive (false);
			cars [1].SetActive (false);
			cars [2].SetActive (true);
			cars [3].SetActive (false);
			RccCamera.GetComponent<RCCCarCamera> ().playerCar = cars [2].transform;
		}
		if(Car_SelectionHandler.carSelected == 3){
			cars [0].SetActive (false);
			cars [1].SetActive (false);
			cars [2].SetActive (false);
			cars [3].SetActive (true);
			RccCamera.GetComponent<RCCCarCamera> ().playerCar = cars [3].transform;
		}
    }
  
	//Buttons 
	 public void RCCPanel_PauseButton () {
		_PauseCanvas.SetActive (true);
	}
	public void PausePanel_ResumeButton () {
		_PauseCanvas.SetActive (false);
	}
	public void PausePanel_MainMenuButton () {
        // loadingVariable is set before the load so the loading scene can read it; 1 goes on to
        // the main menu.
        LoadingScreen.loadingVariable = 1;
        SceneManager.LoadScene("LoadingScene");
	}
	public void PausePanel_RestartButton () {
		Restart_level ();
		_PauseCanvas.SetActive (false);
	}

	//다시 시작
	public void Restart_level () {
		// Reloads by the build index held in the static onTriger.SceneNumber rather than the
		// current scene, so that value must already hold this level's index.
		Application.LoadLevel (onTriger.SceneNumber); 
	}
	public void WinningCanvas_NextButton () {
		Application.LoadLevel (1);
	}
	public void WinningCanvas_MainMenuButton () {
        // Same loading-scene hand-off as the pause menu's main-menu button.
        LoadingScreen.loadingVariable = 1;
        SceneManager.LoadScene("LoadingScene");
	}

	//Setting Panel opened when clicked on settingbutton
	public void SettingPanel(){
		settingCanvas.SetActive (true);
	}

	public void CancelButton_SettingPanel(){
		settingCanvas.SetActive (false);
	}


    public void Camera_Switching()
    {
        // The counter is raised first and a preset picked after. From the start value 1, presses
        // give presets 2, 3, 1, 2, 3, because preset 3 resets the counter to 0 and the next press
        // lands on 1.
        cameraCounter++;
        if (cameraCounter ==1)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 3f;
            RccCamera.GetComponent<RCCCarCamera>().height = 1f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0f;
            RccCamera.GetComponent<RCCCarCamera>().rotationDamping = 3f;
        }
        if(cameraCounter==2)
        {
            RccCamera.GetComponent<RCCCarCamera>().distance = 2f;
            RccCamera.GetComponent<RCCCarCamera>().height = 1f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0f;
            RccCamera.GetComponent<RCCCarCamera>().rotationDamping = 3f;
        }
        if (cameraCounter==3)
        {
            // rotationDamping is not set here, so this view keeps the 3f that the other presets
            // set.
            RccCamera.GetComponent<RCCCarCamera>().distance = 0.2f;
            RccCamera.GetComponent<RCCCarCamera>().height = 0.75f;
            RccCamera.GetComponent<RCCCarCamera>().heightOffset = 0.75f;
            cameraCounter = 0;
        }  
    }

    public void Steering_Switching()
    {
        // Each steering method sets both control flags, so only one mode is on at a time.
        // carSelected must be a valid index into cars.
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
        // Tilt mode places the brake button at a fixed world position.
        RccCanvas.GetComponent<RCCMobileButtons>().brakeButton.transform.position = new Vector3(-745f, -15f, 0f);
    }
    public void Buttons_Switching()
    {
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        cars[Car_SelectionHandler.carSelected].GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
        RccCanvas.GetComponent<RCCMobileButtons>().leftButton.SetActive(true);
        RccCanvas.GetComponent<RCCMobileButtons>().rightButton.SetActive(true);
    }
}
