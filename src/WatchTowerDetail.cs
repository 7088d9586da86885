using UnityEngine;

public class WatchTowerDetail : MonoBehaviour
{
}
