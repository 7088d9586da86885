using UnityEngine;

/// <summary>
/// Lets the ships before the city rock on the water: the object drifts Range to the side and
/// back, Speed a second.
/// </summary>
public class ShipWalkControl : MonoBehaviour
{
    public float Range = 10f;
    public float Speed = 5f;

    private Vector3 start;

    private void Start()
    {
        start = transform.localPosition;
    }

    private void Update()
    {
        transform.localPosition = start + new Vector3(Mathf.PingPong(Time.time * Speed, Range), 0f, 0f);
    }
}
