using UnityEngine;

/// <summary>
/// Local notifications service; created at start, nothing calls into it.
/// </summary>
public class NotificationManager : MonoBehaviour
{
}
