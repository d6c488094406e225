// Stand-in for the car-physics asset's components: the fields the game's scripts set, none of its physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
	public bool useAccelerometerForSteer;
	public bool steeringWheelControl;
}

public class RCCCarCamera : MonoBehaviour
{
	public Transform playerCar;
	public float distance;
	public float height;
	public float heightOffset;
	public float rotationDamping;
}

public class RCCMobileButtons : MonoBehaviour
{
	public GameObject leftButton;
	public GameObject rightButton;
	public GameObject brakeButton;
}
