namespace ExcelField
{
    /// <summary>
    /// Carrier quality (CVData table), from white to gold.
    /// </summary>
    public enum CVPinZhi
    {
        LVL_WHITE = 1,
        LVL_GREEN = 2,
        LVL_BLUE = 3,
        LVL_PURPLE = 4,
        LVL_GOLD = 5,
    }
}
