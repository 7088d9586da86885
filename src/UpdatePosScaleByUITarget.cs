using System;
using UnityEngine;

/// <summary>
/// Keeps an object (the guide's finger) on a target seen by the same camera: while
/// _UpdatePosSameCamera is set it moves to _TargetTrans's position every frame, and after each
/// move calls UpdateCallBackByTarget.
/// </summary>
public class UpdatePosScaleByUITarget : MonoBehaviour
{
    public Transform _TargetTrans;
    public bool _UpdatePosSameCamera;
    public Action UpdateCallBackByTarget;

    private void LateUpdate()
    {
        if (_UpdatePosSameCamera)
        {
            UpdatePosByTargetSameCamera();
        }
    }

    /// <summary>
    /// Moves onto the target now; nothing happens without one.
    /// </summary>
    public void UpdatePosByTargetSameCamera()
    {
        if (_TargetTrans == null)
        {
            return;
        }
        transform.position = _TargetTrans.position;
        if (UpdateCallBackByTarget != null)
        {
            UpdateCallBackByTarget();
        }
    }
}
