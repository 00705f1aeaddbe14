using UnityEngine;

/// <summary>
/// Game Center / leaderboards service; created at start, nothing calls into it.
/// </summary>
public class GameCenterManagerBase : MonoBehaviour
{
}
