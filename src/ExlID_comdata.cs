/// <summary>
/// Ids of common texts of the text table (Resources/Data/Text.txt).
/// </summary>
public enum ExlID_comdata
{
    Level = 2147,
    QuqueTimeLimit = 1730,
}
