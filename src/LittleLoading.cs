/*
 * Shows a single loading overlay under the MyUI camera. It is made from a prefab once and then
 * reused through static fields. Open shows the overlay and, when the close time is positive,
 * starts a countdown; Update on an active instance hides the overlay when the countdown ends, and
 * Close hides it at once. While the overlay shows, the Android back-button manager's ifOpen is
 * false, and it is set back to true on either kind of hide.
 */
using UnityEngine;

public class LittleLoading : MonoBehaviour
{
	private static GameObject littleObj;

	private static GameObject littleprefab;

	private static GameObject littleParents;

	private static bool disappear;

	public GameObject loadingObj;

	private static int LoadDepth = -550;

	/// <summary>
	/// Static, so every instance's Update counts down the same timer.
	/// </summary>
	private static float tick_time = 3f;

	private void Update()
	{
		if (disappear)
		{
			// The countdown starts at the close time plus 15 seconds, so Open(3) hides the overlay
			// after about 18 seconds.
			tick_time -= Time.deltaTime;
			if (tick_time <= 0f)
			{
				littleObj.SetActive(false);
				if (Game.AndroidBackBtnMgr != null)
				{
					Game.AndroidBackBtnMgr.ifOpen = true;
				}
				disappear = false;
			}
		}
	}

	public static void Open(float closetime = 3f)
	{
		if (Game.AndroidBackBtnMgr != null)
		{
			Game.AndroidBackBtnMgr.ifOpen = false;
		}
		littleParents = NGUITools.FindCameraForLayer(LayerMask.NameToLayer("MyUI")).gameObject;
		tick_time = closetime;
		tick_time += 15f;
		if (littleprefab == null)
		{
			littleprefab = (GameObject)GameAssetCache.LoadPrefab("Prefabs/CommonPrefab/LittleLoading", false, true, true);
		}
		if (littleObj == null)
		{
			littleObj = NGUITools.AddChild(littleParents, littleprefab);
			UIPanel panel = littleObj.GetComponent<UIPanel>();
			panel.depth = 200;
			littleObj.transform.localPosition = new Vector3(0f, 45f, LoadDepth);
		}
		if (littleObj != null)
		{
			littleObj.SetActive(true);
			UIPanel panel = littleObj.GetComponent<UIPanel>();
			panel.depth = 200;
		}
		// A close time of zero or less turns off the countdown, and the overlay stays until Close
		// is called.
		if (closetime <= 0f)
		{
			disappear = false;
		}
		else
		{
			disappear = true;
		}
		littleprefab = null;
	}

	public static void Close()
	{
		if (littleObj != null)
		{
			disappear = false;
			littleObj.SetActive(false);
			if (Game.AndroidBackBtnMgr != null)
			{
				Game.AndroidBackBtnMgr.ifOpen = true;
			}
		}
	}
}
