// Stand-in for the NGUI widget kit: UISprite, a widget that shows one named sprite of an atlas.
using UnityEngine;

public class UISprite : UIWidget
{
    [SerializeField] string mSpriteName = "";

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value ?? ""; }
    }
}
