using UnityEngine;

/// <summary>
/// Sits on every button. The engine sends OnMouseDown and OnMouseUp only while the button's collider
/// is enabled; they are handed on to the listeners with the button itself.
/// </summary>
public class DialogButton : MonoBehaviour {

	public delegate void ClickEvent(GameObject sender);

	public event ClickEvent TouchDown_Click_Event;
	public event ClickEvent TouchUp_Click_Event;

	void OnMouseDown() {
		if(TouchDown_Click_Event != null)
			TouchDown_Click_Event(gameObject);
	}

	void OnMouseUp() {
		if(TouchUp_Click_Event != null)
			TouchUp_Click_Event(gameObject);
	}
}
