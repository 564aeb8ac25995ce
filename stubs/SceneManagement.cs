// Stand-in for Unity's scene manager: the host builds each scene on sceneLoaded.
using System.Collections.Generic;

namespace UnityEngine.SceneManagement;

public enum LoadSceneMode { Single, Additive }
public struct Scene { public string name; public bool isLoaded; }

public static class SceneManager
{
    public static readonly List<string> loaded = new();
    public static event System.Action<Scene, LoadSceneMode> sceneLoaded;
    /// <summary>
    /// Raises sceneLoaded before returning, unlike Unity, which finishes the load on the next
    /// frame.
    /// </summary>
    public static void LoadScene(string sceneName, LoadSceneMode mode)
    {
        if (mode == LoadSceneMode.Single)
        {
            Engine.All.Clear();
            loaded.Clear();
        }
        loaded.Add(sceneName);
        sceneLoaded?.Invoke(GetSceneByName(sceneName), mode);
    }
    public static void UnloadSceneAsync(string sceneName)
    {
        loaded.Remove(sceneName);
        Engine.All.RemoveAll(g => g.scene == sceneName);
    }
    public static Scene GetSceneByName(string name) => new() { name = name, isLoaded = loaded.Contains(name) };
}
