using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The animations of a city building (the AnimIds of its CitySpace row, comma separated), each a
/// prefab Prefabs/CityAnimation/&lt;id&gt; made under the building. They play while the building is
/// unlocked. The lottery building's two animations play only when asked: the first while a draw
/// is possible, the second on top while the draw is free.
/// </summary>
public class AnimationRes : MonoBehaviour
{
    public List<GameObject> Anims = new List<GameObject>();

    public void InitAnim(string animIds, bool unlocked)
    {
        Load(animIds);
        foreach (GameObject anim in Anims)
        {
            anim.SetActive(unlocked);
        }
    }

    /// <summary>
    /// Makes the animations without playing them.
    /// </summary>
    public void InitAnimNoInitPlay(string animIds, bool unlocked)
    {
        Load(animIds);
        foreach (GameObject anim in Anims)
        {
            anim.SetActive(false);
        }
    }

    public void ShowEffectLottery(bool free = false)
    {
        for (int i = 0; i < Anims.Count; i++)
        {
            Anims[i].SetActive(i == 0 || (i == 1 && free));
        }
    }

    public void StopEffectLottery()
    {
        foreach (GameObject anim in Anims)
        {
            anim.SetActive(false);
        }
    }

    private void Load(string animIds)
    {
        foreach (GameObject anim in Anims)
        {
            Destroy(anim);
        }
        Anims.Clear();
        foreach (string id in animIds.Split(','))
        {
            if (id.Trim() == string.Empty || id.Trim() == "-1")
            {
                continue;
            }
            GameObject prefab = GameAssetCache.LoadPrefab("Prefabs/CityAnimation/" + id.Trim(), false, true, true) as GameObject;
            if (prefab != null)
            {
                Anims.Add(NGUITools.AddChild(gameObject, prefab));
            }
        }
    }
}
