using UnityEngine;

public class DockSelectACPlaneList : MonoBehaviour
{
}
