using UnityEngine;

// Parkposition des Staplers.
public class ParkingTrigger : MonoBehaviour {

	#region Fields

	/// <summary>
	/// This holds the forklift reference. The class runs no logic itself.
	/// </summary>
	public GameObject Gabelstapler;

	#endregion

	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{	
	}
}
