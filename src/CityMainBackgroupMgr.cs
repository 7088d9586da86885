using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The city's ground that the player drags around; the buildings stand on it as objects named
/// "Building" and their id. It tells where it must move to bring a building to the middle of the
/// screen, and keeps the ids of buildings that a guide step is moving the player to (a click on
/// a building waits while there are any).
/// </summary>
public class CityMainBackgroupMgr : MonoBehaviour
{
    public static CityMainBackgroupMgr Instance;

    public Camera CityCamera;
    /// <summary>
    /// The city camera's size when the city shows normally.
    /// </summary>
    public float DefaultCameraSize = 1f;
    /// <summary>
    /// The area that takes the drags.
    /// </summary>
    public BoxCollider DragBox;
    /// <summary>
    /// Speed of a move to a building, in local units a second, and the shortest and longest move.
    /// </summary>
    public float MoveSpeed = 2000f;
    public float MinMoveTime = 0.2f;
    public float MaxMoveTime = 1f;

    private List<int> onClickBuildIds = new List<int>();

    private void Awake()
    {
        Instance = this;
    }

    private void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    /// <summary>
    /// Stops a move of the ground that is under way.
    /// </summary>
    public void StopMove()
    {
        TweenPosition tween = GetComponent<TweenPosition>();
        if (tween != null)
        {
            tween.enabled = false;
        }
    }

    /// <summary>
    /// The local position of the ground that puts the building in the middle of the screen, and
    /// in time how long the move there takes. Without such a building the ground stays.
    /// </summary>
    public Vector3 GetBackgroupLocalPosByBuildingId(int id, out float time)
    {
        Vector3 current = transform.localPosition;
        Transform building = FindBuilding(transform, "Building" + id);
        if (building == null)
        {
            time = 0f;
            return current;
        }
        Vector3 offset = transform.InverseTransformPoint(building.position);
        Vector3 target = new Vector3(-offset.x, -offset.y, current.z);
        time = Mathf.Clamp((target - current).magnitude / MoveSpeed, MinMoveTime, MaxMoveTime);
        return target;
    }

    public void AddOnClickBuildId(int id)
    {
        onClickBuildIds.Add(id);
    }

    public void RemoveOnClickBuildId(int id)
    {
        onClickBuildIds.Remove(id);
    }

    /// <summary>
    /// True while a guide step is moving the player to a building.
    /// </summary>
    public bool JudgeIfContainBudingID()
    {
        return onClickBuildIds.Count > 0;
    }

    /// <summary>
    /// Sets the height of the area that takes the drags.
    /// </summary>
    public void SetBoxHeight(float height)
    {
        Vector3 size = DragBox.size;
        size.y = height;
        DragBox.size = size;
    }

    /// <summary>
    /// Puts the city camera back to its normal size.
    /// </summary>
    public void SetCameraSize()
    {
        CityCamera.orthographicSize = DefaultCameraSize;
    }

    private static Transform FindBuilding(Transform parent, string name)
    {
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform child = parent.GetChild(i);
            if (child.name == name)
            {
                return child;
            }
            Transform found = FindBuilding(child, name);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
