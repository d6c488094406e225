using UnityEngine;

/// <summary>
/// Level trigger; it keeps the loaded level's build index for the restart buttons.
/// </summary>
public class onTriger : MonoBehaviour {

	/// <summary>
	/// Reloaded by Restart_level in both level handlers.
	/// </summary>
	public static int SceneNumber;

	void Start () {
		SceneNumber = Application.loadedLevel;
	}
}
