using UnityEngine;

public class MiracleBtInfo : MonoBehaviour
{
}
