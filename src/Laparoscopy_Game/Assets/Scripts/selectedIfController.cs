/*
 * Switches UI focus between mouse and keyboard: mouse motion shows the cursor and selects
 * _emptyButton, and the next axis input hides it and reselects this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class selectedIfController : MonoBehaviour {
	public Button _emptyButton;
	private Button _button;
	
	
	void Start () {
        _button = this.GetComponent<Button>();
        _button.Select();

	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetAxisRaw("Mouse X")!= 0 || Input.GetAxisRaw("Mouse Y") != 0)
        {
            Cursor.visible = true;
            _emptyButton.Select();
            

        }
        else
        if(Input.GetAxisRaw("Vertical")!= 0 || Input.GetAxisRaw("Horizontal") != 0)
        {
            // Acts only when switching back from the mouse, so a held axis doesn't keep resetting
            // the selection.
            if (Cursor.visible == true)
            {
                Cursor.visible = false;
                _button.Select();
            }
        }
    }
}
