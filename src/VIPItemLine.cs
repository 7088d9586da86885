using UnityEngine;

/// <summary>
/// One line of a VIP tier's perks: a name with its value, or a line of description text.
/// </summary>
public class VIPItemLine : MonoBehaviour
{
    public UILabel NameLab;
    public UILabel ValueLab;
    public UILabel DesLab;

    /// <summary>
    /// index orders the lines in the grid (the object is named after it). A description line
    /// shows value alone across the line.
    /// </summary>
    public void Init(int index, string name, string value, bool isDescription = false)
    {
        gameObject.name = "Line" + string.Format("{0:d2}", index);
        NameLab.gameObject.SetActive(!isDescription);
        ValueLab.gameObject.SetActive(!isDescription);
        DesLab.gameObject.SetActive(isDescription);
        if (isDescription)
        {
            DesLab.text = value;
        }
        else
        {
            NameLab.text = name;
            ValueLab.text = value;
        }
    }
}
