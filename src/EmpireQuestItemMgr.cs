using UnityEngine;

public class EmpireQuestItemMgr : MonoBehaviour
{
}
