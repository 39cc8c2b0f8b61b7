// Stand-in for Unity's UI: RectTransform (anchoredPosition and sizeDelta in screen pixels under the canvas, pivot centred)
// and UnityEngine.UI's Graphic kinds and GraphicRaycaster (a rectangle test per raycast-target Graphic).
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

        // The rectangle is centred on the position (edges included).
        internal bool Contains(Vector2 screenPoint)
        {
            Vector3 p = position;
            return Mathf.Abs(screenPoint.x - p.x) * 2f <= sizeDelta.x && Mathf.Abs(screenPoint.y - p.y) * 2f <= sizeDelta.y;
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : UIBehaviour
    {
        public bool raycastTarget { get; set; } = true;
        public Material material { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Text : Graphic { }

    public class RawImage : Graphic
    {
        public Texture texture { get; set; }
    }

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
                RectTransform rt = g.transform as RectTransform;
                if (!g.isActiveAndEnabled || !g.raycastTarget || null == rt || !rt.Contains(eventData.position)) continue;
                resultAppendList.Add(new RaycastResult { gameObject = g.gameObject });
            }
        }
    }
}
