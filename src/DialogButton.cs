using UnityEngine;

/// <summary>
/// A button on a GUITexture. Raises TouchDown_Click_Event with its own object when a touch begins on
/// the texture or the left mouse button goes down on it.
/// </summary>
public class DialogButton : MonoBehaviour {

	public delegate void ButtonEvent(GameObject sender);
	public event ButtonEvent TouchDown_Click_Event;

	void Update ()
	{
		for (int i = 0; i < Input.touchCount; i++)
		{
			if (Input.GetTouch(i).phase == TouchPhase.Began && guiTexture.HitTest(Input.GetTouch(i).position))
				Raise();
		}
		if (Input.GetMouseButtonDown(0) && guiTexture.HitTest(Input.mousePosition))
			Raise();
	}

	void Raise()
	{
		if (TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}
}
