// Stand-in for NGUI's NGUITools (no registry serves NGUI): adding children from prefabs, destroying, layers.
using UnityEngine;

public static class NGUITools
{
    // A component the object already has; unlike GetComponent, never makes one on a placeholder.
    internal static T Existing<T>(GameObject go) where T : Component
    {
        if (go == null) return null;
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }

    public static GameObject AddChild(GameObject parent)
    {
        return Attach(new GameObject(), parent);
    }

    // A copy of the prefab under the parent, at its origin, unrotated, at scale one, on the parent's layer.
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        return Attach(Object.Instantiate(prefab) as GameObject, parent);
    }

    static GameObject Attach(GameObject go, GameObject parent)
    {
        if (go != null && parent != null)
        {
            Transform t = go.transform;
            t.parent = parent.transform;
            t.localPosition = Vector3.zero;
            t.localRotation = Quaternion.identity;
            t.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static T AddChild<T>(GameObject parent) where T : Component
    {
        GameObject go = AddChild(parent);
        string s = typeof(T).Name;
        go.name = s.StartsWith("UI") ? s.Substring(2) : s;
        return go.AddComponent<T>();
    }

    public static T AddWidget<T>(GameObject go, int depth) where T : UIWidget
    {
        T widget = AddChild<T>(go);
        widget.width = 100;
        widget.height = 100;
        widget.depth = depth;
        return widget;
    }

    // Detached from its parent at once (so the parent's child count drops now), destroyed at the end of the frame.
    public static void Destroy(Object obj)
    {
        if (!obj) return;
        GameObject go = obj as GameObject ?? (obj is Transform tr ? tr.gameObject : null);
        if (go != null)
        {
            go.SetActive(false);
            go.transform.parent = null;
            Object.Destroy(go);
        }
        else Object.Destroy(obj);
    }

    // Outside the editor NGUI destroys as Destroy does.
    public static void DestroyImmediate(Object obj)
    {
        if (obj) Object.Destroy(obj);
    }

    public static void DestroyChildren(Transform t)
    {
        while (t.childCount != 0)
        {
            Transform child = t.GetChild(0);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    public static void SetLayer(GameObject go, int layer)
    {
        go.layer = layer;
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i) SetLayer(t.GetChild(i).gameObject, layer);
    }

    public static void SetActiveChildren(GameObject go, bool state)
    {
        Transform t = go.transform;
        for (int i = 0, imax = t.childCount; i < imax; ++i) t.GetChild(i).gameObject.SetActive(state);
    }
}
