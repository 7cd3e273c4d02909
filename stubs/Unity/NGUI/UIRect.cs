// Stand-in for NGUI's UIRect (no registry serves NGUI): the base of widgets and panels; keeps alpha and anchors, lays nothing out.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    [System.Serializable]
    public class AnchorPoint
    {
        public Transform target;
        public float relative = 0f;
        public int absolute = 0;
        public UIRect rect;

        public AnchorPoint() { }
        public AnchorPoint(float relative) { this.relative = relative; }

        public void Set(float relative, float absolute)
        {
            target = null;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }

        public void Set(Transform target, float relative, float absolute)
        {
            this.target = target;
            this.relative = relative;
            this.absolute = Mathf.FloorToInt(absolute + 0.5f);
        }
    }

    public AnchorPoint leftAnchor = new AnchorPoint();
    public AnchorPoint rightAnchor = new AnchorPoint(1f);
    public AnchorPoint bottomAnchor = new AnchorPoint();
    public AnchorPoint topAnchor = new AnchorPoint(1f);

    public abstract float alpha { get; set; }

    // The nearest UIRect above this one in the hierarchy (a widget's panel or parent widget).
    public UIRect parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
            {
                UIRect[] rects = t.GetComponents<UIRect>();
                if (rects.Length > 0) return rects[0];
            }
            return null;
        }
    }

    public Transform cachedTransform { get { return transform; } }
    public GameObject cachedGameObject { get { return gameObject; } }

    public bool isAnchored { get { return leftAnchor.target != null || rightAnchor.target != null || topAnchor.target != null || bottomAnchor.target != null; } }

    /// <summary>
    /// Only the four targets change here; NGUI's SetAnchor also resets and updates the anchors, and
    /// this stub never lays anything out.
    /// </summary>
    public void SetAnchor(Transform t)
    {
        leftAnchor.target = t; rightAnchor.target = t; topAnchor.target = t; bottomAnchor.target = t;
    }

    public void SetAnchor(GameObject go) { SetAnchor(go != null ? go.transform : null); }

    public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
    {
        Transform t = go != null ? go.transform : null;
        leftAnchor.Set(t, 0f, left);
        rightAnchor.Set(t, 1f, right);
        bottomAnchor.Set(t, 0f, bottom);
        topAnchor.Set(t, 1f, top);
    }
}
