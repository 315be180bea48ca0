using UnityEngine;

/// <summary>
/// Base of the screens that GameNavigationController shows, one at a time.
/// </summary>
public class BasePanel : MonoBehaviour {
}
