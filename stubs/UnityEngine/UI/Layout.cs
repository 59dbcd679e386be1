// Stand-in for UnityEngine.UI layout and raycasting: LayoutGroup, GridLayoutGroup, LayoutRebuilder, GraphicRaycaster (no layout is computed, no rays are cast).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    [DisallowMultipleComponent]
    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup { }

    public static class LayoutRebuilder
    {
        /// <summary>Unity recomputes the sizes and positions of the layout under the rect here; the stand-in
        /// computes no layout, so positions stay as the scripts set them.</summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot) { }
    }

    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : UIBehaviour
    {
        [SerializeField] bool m_IgnoreReversedGraphics = true;
        public bool ignoreReversedGraphics { get => m_IgnoreReversedGraphics; set => m_IgnoreReversedGraphics = value; }
    }
}
