/*
 * Draws the main menu each frame with Unity's immediate-mode GUI. Its five texture buttons load
 * the "stapler" or "controls" scene, open one of two web pages, or quit, all from OnGUI.
 */
using UnityEngine;

/// <summary>
/// Eine Klasse, die die Funktionalität des "Hauptmenü-Szene" darstellt.
/// </summary>
public class Menu : MonoBehaviour
{

	#region Fields

	public Texture VRView;

	public Texture View3D;

	public Texture GetVRHeadset;

	public Texture MoreVRGames;

	public Texture Exit;

	#endregion

	#region UnityMethods

	void Start ()
	{

	}

	void OnGUI()
	{
		// Integer division places buttons by tenths of the screen: at 1920 wide, 1920/10*7 = 1344
		// pixels from the left, while the size stays fixed at 300 by 100.
		if(GUI.Button(new Rect(Screen.width/10*7, Screen.height / 10 * 5, 300, 100),View3D))
		{
			Application.LoadLevel("stapler");
		}
		if(GUI.Button(new Rect(Screen.width/10*7,Screen.height/10*7,300,100),VRView))
		{
			Application.LoadLevel("controls");
		}
		if(GUI.Button(new Rect(Screen.width/10*3,Screen.height/10*5,300,100),GetVRHeadset))
		{
			Application.OpenURL("http://www.stooksy.com/VR-Spektiv/Stooksy--VR-Spektiv--schwarz-.html?refID=YOUR_REF_ID");
		}
		if(GUI.Button(new Rect(Screen.width/10*3,Screen.height/10*7,300,100),MoreVRGames))
		{
			Application.OpenURL("http://www.game-studio.example/");
		}
		if(GUI.Button(new Rect(Screen.width/10*1,Screen.height/10*5,100,222),Exit))
		{
			Application.Quit();
		}
	}

	void Update ()
	{

	}

	#endregion
}
