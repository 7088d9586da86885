using UnityEngine;

/// <summary>
/// Spins the radar sweep at 40 degrees per second around the screen axis, independent of frame
/// rate.
/// </summary>
public class RadarRoter : MonoBehaviour {
	private float i;

	// Update is called once per frame
	void Update () {
		if(gameObject.activeSelf){
			gameObject.transform.Rotate(Vector3.forward,40 * Time.deltaTime);
		}
	}
}
