/*
 * While hit is true, moves the object at movementSpeed units per second along its own forward
 * axis, or along its up axis for the "MovingUpHelicopter" tag; objects with other tags stay put.
 * hit is public and is not set in this file.
 */
using UnityEngine;

public class Drive : MonoBehaviour {

	public float movementSpeed;
	public bool hit;
	onTriger obj;
	int sceneNumber;

	void Update()
	{
		if (gameObject.tag == "HelicopterTag") 
		{
			if (hit == true) 
			{
				// At a speed of 10 and a 0.02 s frame, the object moves 0.2 units.
				transform.Translate (Vector3.forward * movementSpeed * Time.deltaTime);
			}
		}

		if (gameObject.tag == "Respawn") 
		{
			if (hit == true) 
			{
				transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
			}
		}	
	
		if (gameObject.tag == "MovingUpHelicopter") 
		{
			if (hit == true) 
			{
				transform.Translate(Vector3.up * movementSpeed * Time.deltaTime);
			}
		}	

		if (gameObject.tag == "OpponentCar") 
		{
			if (hit == true)
			{
				transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
			}
		}	

		if (gameObject.tag == "PinkyCar") 
		{
			if (hit == true)
			{
				transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
			}
		}

		if (gameObject.tag == "HelicopterTag1") 
		{
			if (hit == true) 
			{
				transform.Translate(Vector3.forward * movementSpeed * Time.deltaTime);
			}
		}
	}

	void Start()
	{

	}
}
