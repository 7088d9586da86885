using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Runs onPress when a touch goes down on the object and onRelease when it lifts, so something
/// can show for as long as the player holds.
/// </summary>
public class LongPressEvent : MonoBehaviour
{
    public List<EventDelegate> onPress = new List<EventDelegate>();
    public List<EventDelegate> onRelease = new List<EventDelegate>();

    void OnPress(bool pressed)
    {
        EventDelegate.Execute(pressed ? onPress : onRelease);
    }
}
