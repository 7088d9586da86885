using UnityEngine;

public class QueueTimeStudyList : MonoBehaviour
{
}
