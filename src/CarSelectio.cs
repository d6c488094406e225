using UnityEngine;

/// <summary>
/// Only holds a public car index; it has no behaviour of its own.
/// </summary>
public class CarSelectio : MonoBehaviour {

    public   int carSelected;
	public void Awake()
	{

	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	}
