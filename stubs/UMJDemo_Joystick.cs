// Replacement for the outside joystick asset UMJDemo_Joystick, which can't be had here; written
// from what ForkLiftControl reads of it. Its GUITexture stays at rest until the pointer is held
// on it, then follows the pointer up to Range pixels each way, and goes back to rest when let go.
using System;
using UnityEngine;

public class UMJDemo_Joystick : MonoBehaviour
{
	public float Range = 100f;
	public Vector2 JSK_CurrentPosition;

	GUITexture stick;
	Rect rest;
	bool held;

	void Start()
	{
		stick = GetComponent<GUITexture>();
		rest = stick.pixelInset;
		JSK_CurrentPosition = new Vector2(rest.x, rest.y);
	}

	void Update()
	{
		Vector3 pointer = Input.mousePosition;
		held = Input.GetMouseButton(0) && (held || rest.Contains(new Vector2(pointer.x, pointer.y)));
		Rect inset = rest;
		if (held)
		{
			inset.x += Math.Clamp(pointer.x - (rest.x + rest.width / 2), -Range, Range);
			inset.y += Math.Clamp(pointer.y - (rest.y + rest.height / 2), -Range, Range);
		}
		stick.pixelInset = inset;
		JSK_CurrentPosition = new Vector2(inset.x, inset.y);
	}
}
