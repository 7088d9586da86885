using UnityEngine;

/// <summary>
/// Marks the object that controls bundle downloads; Global looks it up on its own object.
/// </summary>
public class BundleDownLoadControl : MonoBehaviour
{
}
