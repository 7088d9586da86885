/*
 * Plain data record tying a world unit to one wanted-pirate slot's id, level and counters.
 */
using System;

public class FindPirateInfo
{
    public WorldUnit unit;

    public int Index = 0;
    public int PirateFindId = 0;
    public int FindPirateLevel = 0;
    public int num;
    public int count = 0;

    public int OldCount = 0;

    public bool Geted = false;
}
