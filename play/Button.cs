using UnityEngine;

/// <summary>
/// A tappable button of the scene: a tap sends method to target, with the button as its argument.
/// </summary>
public class Button : MonoBehaviour
{
    public GameObject target;
    public string method;

    public bool Tappable
    {
        get { return gameObject.activeInHierarchy && GetComponent<Collider>().enabled; }
    }
}
