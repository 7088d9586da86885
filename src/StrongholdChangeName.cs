using UnityEngine;

/// <summary>
/// The window for renaming the player's stronghold; StrongholdUI is the window that opened it.
/// </summary>
public class StrongholdChangeName : MonoBehaviour
{
    public UIInput NameInput;
    public GameObject StrongholdUI;
}
