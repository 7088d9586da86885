/*
 * Sets three labels to the given title, description and detail strings.
 */
using UnityEngine;

public class QuestInformation : MonoBehaviour {
    public UILabel Title;
    public UILabel Des;
    public UILabel Detail;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void Init(string _title, string _des ,string _detail)
    {
        Title.text = _title;
        Des.text = _des;
        Detail.text = _detail;
    }
}
