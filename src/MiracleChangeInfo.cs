using UnityEngine;

public class MiracleChangeInfo : MonoBehaviour
{
}
