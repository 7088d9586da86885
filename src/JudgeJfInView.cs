/*
 * Decides whether one object, built from NGUI widgets or from renderers, lies within a camera's
 * viewport. ResetList gathers the child widgets or renderers and records each widget's transform
 * chain up to the root so GetScale can multiply their local scales. IfInCameraView merges all
 * sources into one world-space rectangle, widens it by ViewX and ViewY, and projects its four
 * corners through Cam. The result is stored in InCameraView and returned. The controller supplies
 * Cam and the margins before calling ResetList, and the projection needs Cam to be set.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 屏幕裁剪判断是否在裁剪屏幕内
/// </summary>
public class JudgeJfInView : ComponentBase {
	public UnityEngine.Camera Cam;   //检测的相机
    public float ViewX;   //x的缓冲
    public float ViewY;   //y的缓冲

    /// <summary>
    /// Selects the widget path instead of the renderer path in both ResetList and IfInCameraView.
    /// </summary>
    public bool isUI;

    private List<Renderer> ThisRenderer = new List<Renderer>();
    private List<UIWidget> ThisUI = new List<UIWidget>();


	/// <summary>
	/// Corners of the last computed rectangle, kept between calls; z is always 0.
	/// </summary>
	private Vector3 VLeftUP;
	private Vector3 VRightUP;
	private Vector3 VLeftDown;
	private Vector3 VRightDown;

    public bool InCameraView=false;

    /// <summary>
    /// For each widget, the transforms from the widget itself up to the scene root.
    /// </summary>
    private Dictionary<UIWidget, List<Transform>> _ParentList = new Dictionary<UIWidget, List<Transform>>();

    private List<Transform> _CurrWidgetParentList;

    /// <summary>
    /// -999 marks no cached scale; once GetScale computes a value for any widget, that value is
    /// returned for every later widget and call.
    /// </summary>
    private float _ScaleX = -999;
    private float _ScaleY = -999;

    /// <summary>
    /// //判断是否在摄像机的视觉范围内
    /// </summary>
    /// <returns><c>true</c>, if cameras view was ised, <c>false</c> otherwise.</returns>
    public bool IfInCameraView(bool IsBigObj = false)
    {
        if (isUI)
        {
	        // No widgets means nothing to test, so the object counts as visible.
	        if (ThisUI.Count == 0)
	        {
                InCameraView = true;
		        return true;
	        }

            // Seeds the rectangle with the first widget: left, right, top and bottom edges from
            // ReturnSize directions 1 to 4.
            float widX = ReturnSize(ThisUI[0],1);
            float widXOne = ReturnSize(ThisUI[0], 2);
            float widY = ReturnSize(ThisUI[0], 3);
            float widYOne = ReturnSize(ThisUI[0], 4);

            // Grows the rectangle to cover all widgets: smallest left, largest right, highest top,
            // lowest bottom.
            if(ThisUI.Count>=2)
            {
                for (int i = 1; i < ThisUI.Count; i++)
                {
                    float tempX = ReturnSize(ThisUI[i], 1);
                    float tempXOne = ReturnSize(ThisUI[i], 2);
                    float tempY = ReturnSize(ThisUI[i], 3);
                    float tempYOne = ReturnSize(ThisUI[i], 4);

                    if (tempX < widX)
                    {
                        widX = tempX;
                    }
                    if (tempXOne > widXOne)
                    {
                        widXOne = tempXOne;
                    }
                    if (tempY > widY)
                    {
                        widY = tempY;
                    }
                    if (tempYOne < widYOne)
                    {
                        widYOne = tempYOne;
                    }
                }
            }
            // Example: edges -1, 1, 0.5, -0.5 with a margin of 0.2 become -1.2, 1.2, 0.7, -0.7.
            widX -= ViewX;
            widXOne += ViewX;
            widY += ViewY;
            widYOne -= ViewY;
	        VLeftUP = new Vector3(widX, widY, 0);
	        VRightUP = new Vector3(widXOne, widY, 0);
	        VLeftDown = new Vector3(widX, widYOne, 0);
	        VRightDown = new Vector3(widXOne, widYOne, 0);
        }
        else
        {
	        if (ThisRenderer.Count == 0)
	        {
                InCameraView = true;
		        return true;
	        }
	        //判断渲染器是否为空
	        if (ThisRenderer[0] == null || ThisRenderer[0].gameObject == null)
	        {
		        // A missing first renderer returns visible without updating InCameraView.
		        return true;
            }

            // Renderer bounds are world-space boxes, so only their x and y extents are used.
            float thisLeft = ThisRenderer[0].bounds.min.x;
            float thisRight = ThisRenderer[0].bounds.max.x;
            float thisTop = ThisRenderer[0].bounds.max.y;
            float thisDown = ThisRenderer[0].bounds.min.y;
            if (ThisRenderer.Count >= 2)
            {
                for (int i = 1; i < ThisRenderer.Count; i++)
                {
                    if (ThisRenderer[i].bounds.min.x < thisLeft)
                    {
                        thisLeft = ThisRenderer[i].bounds.min.x;
                    }
                    if (ThisRenderer[i].bounds.max.x > thisRight)
                    {
                        thisRight = ThisRenderer[i].bounds.max.x;
                    }
                    if (ThisRenderer[i].bounds.max.y > thisTop)
                    {
                        thisTop = ThisRenderer[i].bounds.max.y;
                    }
                    if (ThisRenderer[i].bounds.min.y < thisDown)
                    {
                        thisDown = ThisRenderer[i].bounds.min.y;
                    }
                }
            }

             
            thisLeft -= ViewX;
            thisRight += ViewX;
            thisTop += ViewY;
            thisDown -= ViewY;

	        VLeftUP = new Vector3(thisLeft, thisTop, 0);
	        VRightUP = new Vector3(thisRight, thisTop, 0);
	        VLeftDown = new Vector3(thisLeft, thisDown, 0);
	        VRightDown = new Vector3(thisRight, thisDown, 0);
        }

	    //裁剪
        if (IsBigObj)
        {
            // Big mode hides only when all four corners lie beyond the same viewport edge, so an
            // object wider than the screen stays visible.
            if (JudgeBigPoint(VLeftUP, VRightUP, VLeftDown, VRightDown))
            {
                InCameraView = false;
                return false;
            }
        }
        else {
            // Default mode hides when every corner is outside the viewport on some axis. Example:
            // corners at viewport x -0.2 and 1.2 with y 0.5 are all outside, so an object spanning
            // the screen is reported out of view.
            if (JudgePoint(VLeftUP) && JudgePoint(VRightUP) && JudgePoint(VLeftDown) && JudgePoint(VRightDown))
            {
                InCameraView = false;
                return false;
            }
        }

        InCameraView = true;
        return true;
    }

    /// <summary>
    /// 刷新渲染器列表
    /// </summary>
    /// <returns></returns>
    public bool ResetList()
    {
        if (isUI)
        {
	        // Widgets are collected only while the list is empty, so later calls keep the first
	        // set.
	        if (ThisUI.Count == 0)
	        {
        		UIWidget[] tempObj = GetComponentsInChild<UIWidget>(this.gameObject);
        		for (int i = 0; i < tempObj.Length; i++)
        		{
			        ThisUI.Add(tempObj[i]);
                    InitParent(tempObj[i]);
        		}
	        }
	        if (ThisUI.Count > 0)
	        {
		        return true;
	        }
        }
        else
        {
	        // Renderers, unlike widgets, are collected again on every call.
	        if (ThisRenderer.Count != 0)
	        {
		        ThisRenderer.Clear();
	        }
	        Renderer[] tem = GetComponentsInChild<Renderer>(this.gameObject);
	        for (int i = 0; i < tem.Length; i++)
	        {
		        ThisRenderer.Add(tem[i]);
	        }
	        if (ThisRenderer.Count > 0)
	        {
		        return true;
	        }
        }
        return false;
    }

    /// <summary>
    /// 返回不同方向的边界点
    /// </summary>
    /// <returns></returns>
    public float ReturnSize(UIWidget widget, int direction)
    {
	    // Half the width or height, times the accumulated scale, is added to or taken from the
	    // world center. Example: width 200 with scale 0.005 gives 0.5 on each side; an unknown
	    // direction gives 0.
	    switch (direction)
	    {
		    case 1:
			    return widget.worldCenter.x - (widget.width * GetScale(widget, 1) / 2);
		    case 2:
                return widget.worldCenter.x + (widget.width * GetScale(widget, 1) / 2);
		    case 3:
                return widget.worldCenter.y + (widget.height * GetScale(widget, 2)/ 2);
		    case 4:
                return widget.worldCenter.y - (widget.height * GetScale(widget, 2) / 2);
		    default:
			    return 0;
	    }
    }

    /// <summary>
    /// 获得scale 比例
    /// </summary>
    public float GetScale(UIWidget widget,int state)
    {
        float scale = 1f;
        // A widget not registered by InitParent is treated as unscaled.
        if (!_ParentList.ContainsKey(widget))
        {
            return scale;
        }

        if (state == 1)
        {         
            // Cached after the first computation; the x and y caches are separate.
            if (_ScaleX != -999)
            {
                return _ScaleX;
            }
            _CurrWidgetParentList = _ParentList[widget];
            for (int i = 0; i < _CurrWidgetParentList.Count; i++)
            {
                // The chain includes the widget itself, so its own local scale is part of the
                // product.
                scale *= _CurrWidgetParentList[i].localScale.x;
            }
            _ScaleX = scale;
        }
        else 
        {
            if (_ScaleY != -999)
            {
                return _ScaleY;
            }
            _CurrWidgetParentList = _ParentList[widget];
            for (int i = 0; i < _CurrWidgetParentList.Count; i++)
            {
                scale *= _CurrWidgetParentList[i].localScale.y;
            }
            _ScaleY = scale;
        }
        return scale;
    }

    public void InitParent(UIWidget widget)
    {
        if (widget == null)
        {
            return;
        }

        Transform t = widget.gameObject.transform;
        if (!_ParentList.ContainsKey(widget))
        {
            _ParentList.Add(widget, new List<Transform>());
        }

        _CurrWidgetParentList = _ParentList[widget];

        // Walks up through parents until the root, whose parent is null; the Contains check skips
        // transforms already listed.
        while (t != null)
        {
            if (!_CurrWidgetParentList.Contains(t))
            {
                _CurrWidgetParentList.Add(t);
            }
            t = getParent(t);
        }
    }

    private Transform getParent(Transform ts)
    {
       return  ts.parent;   
    }

    #region 判断
    /// <summary>
    /// 判断坐标是否在屏幕内
    /// </summary>
    /// <returns></returns>
    private bool JudgePoint(Vector3 point)
    {
        // Viewport coordinates run from 0 to 1 across the camera; a value outside that range on
        // either axis counts as off screen.
        Vector3 v = Cam.WorldToViewportPoint(point);
        if (v.x < 0 || v.x > 1 || v.y < 0 || v.y > 1)
        {
            //在屏幕不可见范围内
	        return true;
        }
        return false;
    }

    private bool JudgeBigPoint(Vector3 point1,Vector3 point2,Vector3 point3,Vector3 point4)
    {
	    Vector3 v1 = Cam.WorldToViewportPoint(point1);
        Vector3 v2 = Cam.WorldToViewportPoint(point2);
	    Vector3 v3 = Cam.WorldToViewportPoint(point3);
        Vector3 v4 = Cam.WorldToViewportPoint(point4);

	    // Each test asks whether all four corners are past one edge, in the order left, right,
	    // bottom, top.
	    if (v1.x < 0 && v2.x < 0 && v3.x < 0 && v4.x < 0)
	    {
		    return true;
	    }
	    if (v1.x > 1 && v2.x > 1 && v3.x > 1 && v4.x > 1)
	    {
	        return true;
	    }
	    if (v1.y < 0 && v2.y < 0 && v3.y < 0 && v4.y < 0)
	    {
	        return true;
	    }
	    if (v1.y > 1 && v2.y > 1 && v3.y > 1 && v4.y > 1)
	    {
	        return true;
	    }
	    return false;
    }
    #endregion
}
