using UnityEngine;

/// <summary>
/// The battle details window of a war report; it shows the rounds of the fight as its view lays
/// them out.
/// </summary>
public class MailInfoWarDetalis : MonoBehaviour
{
}
