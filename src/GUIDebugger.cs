using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The in-game debug trace: the last MaxLines lines, each also written to the log.
/// </summary>
public class GUIDebugger
{
    public const int MaxLines = 50;

    public static List<string> Lines = new List<string>();

    public static void AddDebugString(string line)
    {
        Lines.Add(line);
        if (Lines.Count > MaxLines)
        {
            Lines.RemoveAt(0);
        }
        Debug.Log(line);
    }
}
