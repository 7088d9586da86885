using UnityEngine;

public class RoleRecourceList : MonoBehaviour
{
}
