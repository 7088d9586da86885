/*
 * On click, an open teleport view is destroyed and nothing else happens. Otherwise, with a
 * non-empty prefab path, the main panel opens, this tab's own collider is disabled so it cannot be
 * clicked again, and a sound plays.
 */
using UnityEngine;

public class TabBarController : MonoBehaviour
{
    public string UIPrefabPath;

    void OnClick()
    {
        if (Worldteleport.Instance != null)
        {
            Destroy(Worldteleport.Instance.gameObject);
        }
        else
        {
            if (UIPrefabPath != string.Empty)
            {
                WorldUIMain.Instance.OpenMainFuncUIPanel(this.UIPrefabPath);
                base.gameObject.GetComponent<BoxCollider>().enabled = false;
                AudioClip backTip = GameAssetCache.LoadAudioClip("Musics/gnmusic/fsmail",false);
                BackSoundMgr_bw.Instance.SoundRes.PlayOneShot(backTip); 
               
            }       
        }
    }
}
