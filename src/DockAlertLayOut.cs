/*
 * Keeps two toggles in step with the dock manager's go-all-out and auto-defence flags and shows
 * the count of one fixed item. The toggles are only written by InitGoAllOut and InitAutoDefence,
 * which run at Start and again whenever the game raises the matching event. The buttons never set
 * a toggle themselves; they send the server the opposite of the manager's current flag.
 */
using UnityEngine;

public class DockAlertLayOut : MonoBehaviour
{
	public UIToggle toggle1;

	public UIToggle toggle2;

	public ItemInfo ItemList;

	private int itemid;

	private void Awake()
	{
		// Set in Awake so the id is ready before Start builds the item view and before any item
		// update is filtered against it.
		itemid = 196;
	}

	private void Start()
	{
		ItemList.InitSingleItem(itemid);
		InitGoAllOut();
		InitAutoDefence();
	}

	private void OnEnable()
	{
		// Each handler added here is removed in OnDisable, so a hidden window gets no updates.
		Singleton<Game>.Instance.ItemUpdate += ItemS2CUpdate;
		Singleton<Game>.Instance.GetGoAllOut += InitGoAllOut;
		Singleton<Game>.Instance.GetAutoDefence += InitAutoDefence;
	}

	private void OnDisable()
	{
		Singleton<Game>.Instance.ItemUpdate -= ItemS2CUpdate;
		Singleton<Game>.Instance.GetGoAllOut -= InitGoAllOut;
		Singleton<Game>.Instance.GetAutoDefence -= InitAutoDefence;
	}

	private void ItemS2CUpdate(int itemId)
	{
		// Only updates for this window's item refresh the count; other item ids are ignored.
		if (itemid == itemId)
		{
			ItemList.InitSingleNum();
		}
	}

	private void InitGoAllOut()
	{
		toggle1.value = Game.DockMgr.GetGoAllOut();
	}

	private void InitAutoDefence()
	{
		toggle2.value = Game.DockMgr.GetAutoDrfence();
	}

	public void CloseUIWindow()
	{
		WorldUIMain.Instance.CloseUIWindow(0);
	}

	public void ClickBtn1()
	{
		// Sends the opposite of the current flag: a true flag sends 0 and a false flag sends 1.
		int state = 1;
		if (Game.DockMgr.GetGoAllOut())
		{
			state = 0;
		}
		GameSendMsg.C2SGoAllOutState(state);
	}

	public void ClickBtn2()
	{
		int state = 1;
		if (Game.DockMgr.GetAutoDrfence())
		{
			state = 0;
		}
		GameSendMsg.C2SAutoDefenceState(state);
	}
}
