/*
 * Holds a land cell's type bytes and indices, which start at -1.
 */
using System;

public class SWorldLandData
{
    public Byte landType;
    public Byte waterType;

    public short xIndex = -1;
    public short yIndex = -1;
}
