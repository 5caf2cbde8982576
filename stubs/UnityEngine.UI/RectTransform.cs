// Stand-in for UnityEngine.RectTransform: the UI transform. It holds anchors, pivot and
// sizeDelta; rect is computed from them and the parent's rect, and anchoredPosition is the
// local position measured from the anchor reference point in the parent's rect.
namespace UnityEngine
{
    public class RectTransform : Transform
    {
        public enum Edge { Left = 0, Right = 1, Top = 2, Bottom = 3 }

        Vector2 m_AnchorMin = new Vector2(0.5f, 0.5f);
        Vector2 m_AnchorMax = new Vector2(0.5f, 0.5f);
        Vector2 m_SizeDelta = new Vector2(100f, 100f);
        Vector2 m_Pivot = new Vector2(0.5f, 0.5f);

        // Changing the anchors or the pivot keeps anchoredPosition (the rect moves), as in the engine.
        public Vector2 anchorMin { get { return m_AnchorMin; } set { Vector2 p = anchoredPosition; m_AnchorMin = value; anchoredPosition = p; } }
        public Vector2 anchorMax { get { return m_AnchorMax; } set { Vector2 p = anchoredPosition; m_AnchorMax = value; anchoredPosition = p; } }
        public Vector2 pivot { get { return m_Pivot; } set { Vector2 p = anchoredPosition; m_Pivot = value; anchoredPosition = p; } }
        public Vector2 sizeDelta { get { return m_SizeDelta; } set { m_SizeDelta = value; } }

        RectTransform ParentRect { get { return parent as RectTransform; } }

        Vector2 ParentSize { get { RectTransform p = ParentRect; return p == null ? Vector2.zero : p.rect.size; } }

        // The rect in local space: its size is the anchors' span of the parent plus sizeDelta.
        public Rect rect
        {
            get
            {
                Vector2 parentSize = ParentSize;
                Vector2 size = new Vector2(
                    (m_AnchorMax.x - m_AnchorMin.x) * parentSize.x + m_SizeDelta.x,
                    (m_AnchorMax.y - m_AnchorMin.y) * parentSize.y + m_SizeDelta.y);
                return new Rect(-m_Pivot.x * size.x, -m_Pivot.y * size.y, size.x, size.y);
            }
        }

        // Where the anchors put the pivot in the parent's local space (zero without a UI parent).
        Vector2 AnchorReference()
        {
            RectTransform p = ParentRect;
            if (p == null) return Vector2.zero;
            Rect pr = p.rect;
            return new Vector2(
                pr.x + pr.width * (m_AnchorMin.x + (m_AnchorMax.x - m_AnchorMin.x) * m_Pivot.x),
                pr.y + pr.height * (m_AnchorMin.y + (m_AnchorMax.y - m_AnchorMin.y) * m_Pivot.y));
        }

        public Vector2 anchoredPosition
        {
            get
            {
                Vector3 lp = localPosition;
                Vector2 reference = AnchorReference();
                return new Vector2(lp.x - reference.x, lp.y - reference.y);
            }
            set
            {
                Vector2 reference = AnchorReference();
                localPosition = new Vector3(value.x + reference.x, value.y + reference.y, localPosition.z);
            }
        }
    }
}
