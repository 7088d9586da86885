using UnityEngine;

public class MiracleNameUI : MonoBehaviour
{
}
