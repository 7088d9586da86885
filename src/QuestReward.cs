using UnityEngine;

public class QuestReward : MonoBehaviour
{
}
