/*
 * Loads the named texture into Icon and sizes it to its pixels.
 */
using UnityEngine;

public class GuideShowAC : MonoBehaviour
{
    public UITexture Icon;
    public void Init(string res)
    {
        Icon.mainTexture = GameAssetCache.LoadTexture(res,false,true,true);
        Icon.MakePixelPerfect();
    }
}
