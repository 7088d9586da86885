using UnityEngine;

/// <summary>
/// Builds the scenes that the game loads by name, as the Unity player would load them.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Builds scene <paramref name="name"/>; false when the host has no such scene (only the UI root is made).
    /// </summary>
    public static bool Build(string name)
    {
        GameObject camera = MakeUIRoot();
        if (name == "Login")
        {
            // Objects placed in a scene keep the prefab's name (the game finds "LoginMain" by name).
            // Global is made once, at the start: it outlives every later load (DontDestroyOnLoad).
            if (GameObject.Find("Global") == null)
            {
                Object.Instantiate(Resources.Load("Prefabs/Global")).name = "Global";
            }
            NGUITools.AddChild(camera, (GameObject)Resources.Load("Prefabs/LoginPrefab/LoginMain")).name = "LoginMain";
            return true;
        }
        if (name == GamePlayerConfig.CitySceneName)
        {
            // The city: its main screen under the UI camera (Global stays from the Login scene).
            NGUITools.AddChild(camera, (GameObject)Resources.Load("Prefabs/WorldUI/WorldUIMain")).name = "WorldUIMain";
            return true;
        }
        if (name == "BattleScene")
        {
            // The battle: the scene's object that plays the fight, and the battle screen and its result under the UI camera.
            Object.Instantiate(Resources.Load("Prefabs/Battle/BattleScene")).name = "BattleScene";
            NGUITools.AddChild(camera, (GameObject)Resources.Load("Prefabs/Battle/BattleUI")).name = "BattleUI";
            NGUITools.AddChild(camera, (GameObject)Resources.Load("Prefabs/Battle/BattleResultUI")).name = "BattleResultUI";
            return true;
        }
        if (name == "Loading")
        {
            camera.AddComponent<LoadNextScene>();
            return true;
        }
        return false;
    }

    /// <summary>
    /// "UIRoot" with child "Camera" (Camera, UICamera) on layer MyUI; returns the camera object.
    /// </summary>
    static GameObject MakeUIRoot()
    {
        int layer = LayerMask.NameToLayer("MyUI");
        GameObject root = new GameObject("UIRoot");
        root.layer = layer;
        GameObject camera = new GameObject("Camera");
        camera.layer = layer;
        camera.transform.parent = root.transform;
        camera.AddComponent<Camera>();
        camera.AddComponent<UICamera>();
        return camera;
    }
}
