/*
 * The static InitWarShipInfo spawns a popup under the camera that renders the MyUI layer, sets its
 * text and its flag texture, and centres the text when there is no flag. ClickOther slides the
 * popup down to y -700 once, and the tween's finish callback TweenOver destroys it.
 */
using UnityEngine;

public class CommonShipInfo : MonoBehaviour
{
    bool Clickothered;
	// Use this for initialization
	void Start ()
    {
      
	}
	
	// Update is called once per frame
	void Update ()
    {
	}

    public static void InitWarShipInfo(string des ,Texture flagtype=null)
    {
        GameObject shipPrefabItem = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/CommonShipInfo",false);
        GameObject ship = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
        GameObject shipPrefabObj = NGUITools.AddChild(ship, shipPrefabItem);
        shipPrefabObj.GetComponentInChildren<UILabel>().text = des;
        // Index 1 is the second UITexture in hierarchy order, so the prefab needs at least two.
        shipPrefabObj.GetComponentsInChildren<UITexture>()[1].mainTexture = flagtype;
        if (flagtype == null)
        {
            shipPrefabObj.GetComponentInChildren<UILabel>().pivot = UIWidget.Pivot.Center;
        }
    }

    public void ClickOther()
    {
        // The flag makes the slide-out start only once per popup.
        if (!Clickothered)
        {
            Clickothered = true;
            TweenPosition TP = gameObject.GetComponent<TweenPosition>();
            TP.from = gameObject.transform.localPosition;
            TP.to = new Vector3(0, -700, 0);
            TP.callWhenFinished = "TweenOver";
            TP.eventReceiver = gameObject;
            TP.ResetToBeginning();
            TP.PlayForward();
        }
    }
    public void TweenOver()
    {
        Destroy(gameObject);
    }
}
