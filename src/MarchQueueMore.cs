using UnityEngine;

public class MarchQueueMore : MonoBehaviour
{
}
