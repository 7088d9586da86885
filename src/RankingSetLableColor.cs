/*
 * Every frame, colours the first child label a light cream when the toggle is on and a dark brown
 * when it is off.
 */
using UnityEngine;

public class RankingSetLableColor : MonoBehaviour {

	void Update () {
		if (GetComponent<UIToggle>().value)
		{
			transform.GetComponentInChildren<UILabel>().color = new Color(255 / 255f, 245 / 255f, 217 / 255f, 1);
		}else{
			transform.GetComponentInChildren<UILabel>().color = new Color(60 / 255f, 22 / 255f, 14 / 255f, 1);
		}
	}
}
