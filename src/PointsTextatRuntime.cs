using UnityEngine;

// Daten der Punkten während der Laufzeit.
public class PointsTextatRuntime : MonoBehaviour {

	#region 
	public TextMesh PointsMesh;
	#endregion

	// Use this for initialization
	void Start () 
	{
	}
	// Update is called once per frame
	void Update ()
	{
		// Copies the shared static score into the text every frame.
		PointsMesh.text = CountedPoints.Points.ToString();
	}
}
