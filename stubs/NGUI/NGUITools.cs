// Stand-in for the NGUI toolkit's NGUITools: AddChild and DestroyChildren.
using UnityEngine;

public static class NGUITools
{
    /// <summary>A copy of the prefab under parent, at local position zero, with no rotation and scale one.</summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        return go;
    }

    public static void DestroyChildren(Transform t)
    {
        for (int i = 0; i < t.childCount; i++) Object.Destroy(t.GetChild(i).gameObject);
    }
}
