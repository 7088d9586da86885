using UnityEngine;


/// <summary>
/// Holds title labels only; it has no logic of its own.
/// </summary>
public class ActivityHistroyitemTitle : MonoBehaviour
{
    public UILabel times;
    public UILabel title;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
