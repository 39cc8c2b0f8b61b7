// Stand-in for Unity's UI: RectTransform (anchoredPosition, sizeDelta and pivot in screen pixels under the canvas)
// and UnityEngine.UI's Graphic kinds, Selectable and GraphicRaycaster (a rectangle test per raycast-target Graphic).
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    // A GameObject made with `new GameObject(name, typeof(RectTransform))` has it as its transform.
    public partial class RectTransform : Transform
    {
        // The pivot's offset from the parent's pivot (from the screen's bottom-left at the top).
        public Vector2 anchoredPosition
        {
            get { return localPosition; }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
        public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
        public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
        public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }

        internal bool Contains(Vector2 screenPoint)
        {
            Vector3 p = position;
            Rect r = rect;
            float x = screenPoint.x - p.x - r.x, y = screenPoint.y - p.y - r.y;
            return x >= 0f && y >= 0f && x <= r.width && y <= r.height;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public bool raycastTarget { get; set; } = true;
        public Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public RectTransform rectTransform { get { return transform as RectTransform; } }
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : MaskableGraphic
    {
        public string text { get; set; } = "";
    }

    public class RawImage : MaskableGraphic
    {
        public Texture texture { get; set; }
    }

    public class Selectable : UIBehaviour { }

    public class GraphicRaycaster : BaseRaycaster
    {
        // A screen-space overlay canvas needs no camera.
        public override Camera eventCamera
        {
            get
            {
                Canvas canvas = GetComponent<Canvas>();
                return null == canvas || canvas.renderMode == RenderMode.ScreenSpaceOverlay ? null : canvas.worldCamera;
            }
        }

        // Hits are the active raycast targets below this object whose rectangle holds the position, topmost
        // (drawn last) first.
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            Graphic[] graphics = GetComponentsInChildren<Graphic>();
            for (int i = graphics.Length - 1; i >= 0; i--)
            {
                Graphic g = graphics[i];
                if (!g.isActiveAndEnabled || !g.raycastTarget || null == g.rectTransform || !g.rectTransform.Contains(eventData.position)) continue;
                resultAppendList.Add(new RaycastResult { gameObject = g.gameObject, module = this, depth = i, index = resultAppendList.Count, screenPosition = eventData.position });
            }
        }
    }
}
