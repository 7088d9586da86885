/*
 * Owns the cloud layer of the world view. After the server sends land resource data, it spawns a
 * fixed set of CloudItemUI children once. Each LateUpdate it shifts itself by the Parent's
 * movement since the previous frame, scaled by speed. The event subscription lives only while the
 * component is enabled. Disabling the component also stops the follow movement until the next data
 * event.
 */
using UnityEngine;
using net_pb;

public class CloudsUI : MonoBehaviour
{
    public GameObject Parent;
    public float speed;
    public Camera Cam;

    int CloudCount;

    Vector3 LastPosition;
    Vector3 CurrentPosition;

    GameObject CloudPrefab;

    bool MoveStart;
    void Awake()
    {
        speed = 1f;
        CloudCount = 8;

        if (Cam == null)
        {
            // When no camera is assigned, this falls back to the Camera on the object holding a
            // UICamera under this object's parent.
            Cam = gameObject.transform.parent.GetComponentInChildren<UICamera>().gameObject.GetComponent<Camera>();
        }

        CloudPrefab = GameAssetCache.LoadPrefab("Prefabs/World/CloudItem", false, true, true) as GameObject;

        MoveStart = false;
    }

    void Start()
    {
        
    }

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable pairs the handler with the enabled state, so
    /// it is not added twice.
    /// </summary>
    void OnEnable()
    {
        Singleton<Game>.Instance.S2CWorldLandResDataEvt += RefreshBuildLandData;
    }

    void OnDisable()
    {
        MoveStart = false;
        Singleton<Game>.Instance.S2CWorldLandResDataEvt -= RefreshBuildLandData;
    }

    /// <summary>
    /// The response content is not read. The event only acts as the trigger to start following and
    /// to spawn clouds.
    /// </summary>
    void RefreshBuildLandData(S2CRsses reses)
    {
        MoveStart = true;

        AddCloudList();
    }

    /// <summary>
    /// The previous and current Parent positions are stored each frame, so their difference is the
    /// Parent's movement over one frame.
    /// </summary>
    void LateUpdate()
    {
        LastPosition = CurrentPosition;
        CurrentPosition = Parent.gameObject.transform.localPosition;

        if (LastPosition.x != CurrentPosition.x || LastPosition.y != CurrentPosition.y && MoveStart == true)
        {
            // With speed 1, this layer moves by exactly the Parent's movement.
            gameObject.transform.localPosition = gameObject.transform.localPosition + speed * (CurrentPosition - LastPosition);
        }
    }

    void AddCloudList()
    {
        // Any existing child means the clouds were already spawned, so repeated data events do not
        // add another set of eight.
        if(gameObject.transform.childCount>0)
        {
            return;
        }

        GameObject choice = null;

        for (int i = 0;i< CloudCount;i++)
        {
            // InitCloudItem runs right after instantiation, so each cloud has its camera before
            // its own Start runs.
            choice = NGUITools.AddChild(gameObject, CloudPrefab);
            choice.GetComponent<CloudItemUI>().InitCloudItem(Cam);
        }
    }
}
