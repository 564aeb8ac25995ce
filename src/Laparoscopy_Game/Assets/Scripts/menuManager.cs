/*
 * Cancel toggles the additive PauseScene, freezing time while it is loaded and restoring normal
 * speed when it is unloaded.
 */
using UnityEngine;

public class menuManager : MonoBehaviour {
	public SceneController _scene;


	void Update () {
        if (Input.GetButtonDown("Cancel"))
        {
            if(!_scene.isHere("PauseScene"))
            {
                Time.timeScale = 0;
                _scene.AddScene("PauseScene");
            }
            else
            {
                Time.timeScale = 1;
                _scene.RemoveScene("PauseScene");
            }
        }
	}
}
