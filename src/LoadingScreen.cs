using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading scene between the menus and the levels; loadingVariable, set by the scene that opened
/// it, says where to go on.
/// </summary>
public class LoadingScreen : MonoBehaviour {

	public static int loadingVariable;

	void Start () {
		// 0 loads the level chosen at level select, 1 the main menu.
		if (loadingVariable == 0)
		{
			SceneManager.LoadSceneAsync ("Level" + PlayerPrefs.GetInt ("LevelNumber"));
		}
		if (loadingVariable == 1)
		{
			Application.LoadLevel (0);
		}
	}
}
