using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key closes the window opened last; ifOpen is false while a spinner blocks it.
/// </summary>
public class AndroidBackBtnMgr
{
    public bool ifOpen = true;

    private List<Action> closers = new List<Action>();

    public void OnAndroidBtnBackClicked()
    {
        if (ifOpen && closers.Count > 0)
        {
            Action close = closers[closers.Count - 1];
            closers.RemoveAt(closers.Count - 1);
            close();
        }
    }
}
