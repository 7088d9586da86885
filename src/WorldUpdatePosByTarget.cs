using UnityEngine;

/// <summary>
/// Keeps a layer of the world map over its target (the world camera) when asked.
/// </summary>
public class WorldUpdatePosByTarget : MonoBehaviour
{
    public Transform Target;

    public void UpdatePosByTarget()
    {
        Vector3 to = Target.position;
        transform.position = new Vector3(to.x, to.y, transform.position.z);
    }
}
