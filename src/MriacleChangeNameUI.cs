using UnityEngine;
using net_pb;

/// <summary>
/// Empty component.
/// </summary>
public class MriacleChangeNameUI : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {

    }
	
	// Update is called once per frame
	void Update ()
    {
	
	}
}
