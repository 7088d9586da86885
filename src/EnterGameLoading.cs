using UnityEngine;

/// <summary>
/// The cover shown while a game scene starts up. It goes on the first frame after every script
/// of the scene has started, and tells the beginner guide that the player is in the scene.
/// </summary>
public class EnterGameLoading : MonoBehaviour
{
    public static void Open()
    {
        GameObject parent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        NGUITools.AddChild(parent, (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/EnterGameLoading", false, true, true));
    }

    private void Update()
    {
        Game.FreshmanGuideMgr.EnteredGameScene = true;
        Destroy(gameObject);
    }
}
