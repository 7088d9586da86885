/*
 * Culls a group of child objects by camera view. After a 0.1 s delay it gathers every
 * JudgeJfInView below it and gives each the camera and a margin. Whenever Target's local x or y
 * changes, LateUpdate activates or deactivates each item according to IfInCameraView. Items can be
 * added or removed later, and the static Instance is the last one awakened.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 屏幕裁剪控制器
/// </summary>
public class JudgeIfInViewCtrl : ComponentBase
{
    public UnityEngine.Camera CameraObj;
    public float AddView;

    public Transform Target;

    private Vector3 _OldLocalPos = Vector3.zero;

    private List<JudgeJfInView> _RenderList;
    private bool _CheckView = true;

    private bool active;

    private static JudgeIfInViewCtrl _instance;


    private void Awake()
    {
        _instance = this;
    }

    private void Start()
    {
        if (Target != null)
        {
            _OldLocalPos = Target.localPosition;
        }

        // Init runs 0.1 s after Start, so children added before then are gathered.
        Invoke("Init", 0.1f);
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        // Only x and y are compared, so moving Target in z alone never re-culls.
        if (_OldLocalPos.x != Target.localPosition.x || _OldLocalPos.y != Target.localPosition.y)
        {
            ProcessInVewActive();
            _OldLocalPos = Target.localPosition;
        }
    
    }

    /// <summary>
    /// 检测的对象
    /// </summary>
    public void Init()
    {
        if (_RenderList == null)
        {
            // Built once; later calls reuse the list and only re-send camera and margin.
            _RenderList = new List<JudgeJfInView>(GetComponentsInChild<JudgeJfInView>(this.gameObject));
        }

        if (_RenderList == null)
        {
            return;
        }


        for (int i = 0; i < _RenderList.Count; i++)
        {
            if (_RenderList[i] == null)
            {
                continue;
            }
            _RenderList[i].Cam = CameraObj;
            _RenderList[i].ViewX = AddView;
            _RenderList[i].ViewY = AddView;
            // Each item rebuilds its own widget or renderer sources after receiving the camera.
            _RenderList[i].ResetList();
        }
    }

    public static JudgeIfInViewCtrl Instance
    {
        get { return _instance; }
        set { _instance = value; }
    }

    /// <summary>
    /// 添加此对象
    /// </summary>
    public void AddViewItem(JudgeJfInView item)
    {
        if (item == null)
        {
            return;
        }
        if (_RenderList == null)
        {
            // If the item is already a child, Init lists it here and the Contains check below
            // keeps it from being added twice.
            Init();
        }

        item.Cam = CameraObj;
        item.ViewX = AddView;
        item.ViewY = AddView;

        if (!_RenderList.Contains(item))
        {
            _RenderList.Add(item);
        }
    }

    /// <summary>
    /// 处理是否显示
    /// </summary>
    public void ProcessInVewActive()
    {
        if (_RenderList == null)
        {
            return;
        }
        for (int i = 0; i < _RenderList.Count; i++)
        {
            if (_RenderList[i] == null)
            {
                continue;
            }
            // Uses the default corner test, so an item whose four corners are all off screen is
            // deactivated.
            active = _RenderList[i].IfInCameraView();
            if (_RenderList[i].gameObject.activeSelf != active)
            {
                _RenderList[i].gameObject.SetActive(active);
            }
        }
    }

    /// <summary>
    /// 删除item
    /// </summary>
    public void RemoveJudegeIfInView(JudgeJfInView view)
    {
        if (_RenderList.Contains(view))
        {
            _RenderList.Remove(view);
        }
    }
}
