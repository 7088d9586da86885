using UnityEngine;

public class VIPItem : MonoBehaviour
{
}
