using UnityEngine;

/// <summary>
/// The cooldown symbol that the LeaderBoard holds. No script calls it.
/// </summary>
public class Cooldown : MonoBehaviour
{
}
