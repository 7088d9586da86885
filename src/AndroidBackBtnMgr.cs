using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The back key closes the window opened last; ifOpen is false while a spinner blocks it.
/// A window pushes itself with its close action when it opens and pops itself when it closes.
/// </summary>
public class AndroidBackBtnMgr
{
    public bool ifOpen = true;

    private List<GameObject> windows = new List<GameObject>();
    private List<Action> closers = new List<Action>();

    public void PushUI(GameObject window, Action close)
    {
        windows.Add(window);
        closers.Add(close);
    }

    /// <summary>
    /// Takes off the window pushed last.
    /// </summary>
    public void PopUI()
    {
        if (closers.Count > 0)
        {
            windows.RemoveAt(windows.Count - 1);
            closers.RemoveAt(closers.Count - 1);
        }
    }

    /// <summary>
    /// Runs the close action of the last window that still exists; windows destroyed without
    /// popping are dropped. The close action pops its window.
    /// </summary>
    public void OnAndroidBtnBackClicked()
    {
        while (windows.Count > 0 && windows[windows.Count - 1] == null)
        {
            PopUI();
        }
        if (ifOpen && closers.Count > 0)
        {
            closers[closers.Count - 1]();
        }
    }
}
