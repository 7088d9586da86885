using UnityEngine;

/// <summary>
/// One row of a mail list; state and time decide where it sorts.
/// </summary>
public class MailList : MonoBehaviour
{
    public int MailState;
    public long CurTime;
}
