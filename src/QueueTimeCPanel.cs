using UnityEngine;

public class QueueTimeCPanel : MonoBehaviour
{
}
