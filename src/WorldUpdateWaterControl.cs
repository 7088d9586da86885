using UnityEngine;

/// <summary>
/// The sea under the world map: a patch that is moved under the camera, on a grid of Step so
/// that its waves do not slide.
/// </summary>
public class WorldUpdateWaterControl : MonoBehaviour
{
    public Camera WorldCamera;
    public float Step = 256f;

    public void SetWaterPosByCamera()
    {
        Vector3 at = WorldCamera.transform.position;
        transform.position = new Vector3(Mathf.Round(at.x / Step) * Step, Mathf.Round(at.y / Step) * Step, transform.position.z);
    }
}
