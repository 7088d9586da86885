/*
 * One selectable alliance icon: InitSingleIcon loads the named texture from Resources and shows
 * the name, and GetInfo hands that shown name to the parent's AllianceSelectIcon.
 */
using UnityEngine;

public class AllianceSelectIconSingle : MonoBehaviour
{
    public UILabel Name;
    public UITexture Icon;
    private AllianceSelectIcon ASelectObj;
    void Start()
    {
    }

    public void InitSingleIcon(UnityEngine.GameObject parent, string iconName)
    {
        ASelectObj = parent.GetComponent<AllianceSelectIcon>();

        string url = "Textures/AllianceIcon/" + iconName;
        Icon.mainTexture = Resources.Load(url) as UnityEngine.Texture;
        Name.text = iconName;
    }

    public void GetInfo()
    {
        // ASelectObj is only set by InitSingleIcon, so GetInfo does nothing until that call has
        // run.
        if (ASelectObj != null)
        {
            ASelectObj.SetIconName(Name.text);
        }
    }
}
