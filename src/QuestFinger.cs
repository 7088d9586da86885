/*
 * Keeps the land animation hidden on load and on every enable until ShowLandAnimation turns it on.
 */
using UnityEngine;

public class QuestFinger : MonoBehaviour
{
    public GameObject LandAnimation;
    void Awake()
    {
        LandAnimation.SetActive(false);
    }
    void OnEnable()
    {
        LandAnimation.SetActive(false);
    }
    public void ShowLandAnimation()
    {
        LandAnimation.SetActive(true);
    }
}
