using UnityEngine;

public class HallRallyItemList : MonoBehaviour
{
}
