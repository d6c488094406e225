using UnityEngine;

/// <summary>
/// Level trigger: when the player's car enters it, its Drive objects start moving. It also keeps
/// the loaded level's build index for the restart buttons.
/// </summary>
public class onTriger : MonoBehaviour {

	/// <summary>
	/// Reloaded by Restart_level in both level handlers.
	/// </summary>
	public static int SceneNumber;
	public Drive[] drives;

	void Start () {
		SceneNumber = Application.loadedLevel;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			foreach (Drive drive in drives)
			{
				drive.hit = true;
			}
		}
	}
}
