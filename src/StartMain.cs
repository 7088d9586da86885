/*
 * Shows a startup progress bar once InitStart sets the static flag. When the bar fills, it places
 * the LoginMain prefab under the UI camera and hides itself.
 */
using UnityEngine;
using LuaInterface;

public class StartMain : MonoBehaviour
{
    static bool _InitStart = false;
    public UILabel lab;
    public UISlider slider;
    public GameObject CameraParent;
    GameObject LoginMainObj;
    float index = 0.1f;
    // Use this for initialization
    void Start()
    {
        LoginMainObj = (GameObject)GameAssetCache.LoadPrefab("Prefabs/LoginPrefab/LoginMain", false, true, true);
        if (CameraParent == null)
        {
            CameraParent = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        }
    }

    public static void InitStart()
    {
        _InitStart = true;
    }
    void Update()
    {
        if (_InitStart)
        {
            slider.value = index;
            // Grows 0.8 per second from 0.1, so the bar is full after about 1.1 s. If the prefab
            // failed to load, the check repeats every frame and this object stays active.
            index += Time.deltaTime * 0.8f;
            if ((int)index >= 1)
            {
                lab.text = "进入游戏。。。";
                if (LoginMainObj != null)
                {
                    NGUITools.AddChild(CameraParent, LoginMainObj);
                    _InitStart = false;
                    gameObject.SetActive(false);
                }
            }

        }
    }
}
