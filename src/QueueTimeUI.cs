using UnityEngine;

/// <summary>
/// The queue columns on the city screen.
/// </summary>
public class QueueTimeUI : MonoBehaviour
{
    public static QueueTimeUI Instance;

    public CityTimeBT CityTimeBT;
    public QueueTimeTween queueTimeTween;

    void Awake()
    {
        Instance = this;
    }
}
