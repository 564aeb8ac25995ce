/*
 * ScriptableObject wrapper over SceneManager and Time that components share as an asset: single or
 * additive scene loads, async unload, a loaded check by name, time scale and quit.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneController : ScriptableObject {
    

    public void ChangeScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Single);
    }
    public void AddScene(string sceneName)
    {
        SceneManager.LoadScene(sceneName, LoadSceneMode.Additive);
    }
    public void RemoveScene(string sceneName)
    {
        SceneManager.UnloadSceneAsync(sceneName);
    }
    /// <summary>
    /// False when no scene by that name is loaded.
    /// </summary>
    public bool isHere(string scene)
    {
        return SceneManager.GetSceneByName(scene).isLoaded;
    }
    public void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
    }
    public void QuitGame()
    {
        Application.Quit();
    }

}
