/*
 * Timeline subclass whose constructor sets start 0, Hours 0.5, TimesScale 5.
 */
using UnityEngine;
using UTNotifyCenter;

public class Timeline01 : Timeline
{

    public Timeline01()
        : base()
    {
        TimeStartTime = 0;
        Hours = 0.5f;
        TimesScale = 5;
    }
}
