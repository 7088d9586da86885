/*
 * Switches on the uilines sprite's GameObject when setUiLine is called.
 */
using UnityEngine;
using SWS;

public class RadarSetPosLINE : MonoBehaviour {
	
	public UISprite uilines;//攻击红线

	public void setUiLine(){
		uilines.gameObject.SetActive(true);
	}
}
