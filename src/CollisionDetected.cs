using UnityEngine;

/// <summary>
/// Counts the player's crashes into this obstacle in "Car_crash", which the win screen shows.
/// </summary>
public class CollisionDetected : MonoBehaviour {
  		



	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			PlayerPrefs.SetInt ("Car_crash", PlayerPrefs.GetInt ("Car_crash") + 1);
		}
	}
}
