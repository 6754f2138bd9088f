// Stand-in for the engine's event system (UnityEngine.EventSystems): the pointer handler interfaces,
// PointerEventData, and the input module's work. A pointer event goes to the topmost active object
// whose enabled 2D collider holds the point (highest sorting order first, then nearest the camera),
// and up its parents to the first one that handles it, as the engine's input module sends it.
using System;
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler : IEventSystemHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler : IEventSystemHandler { void OnDrop(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        /// <summary>The pointer in screen pixels.</summary>
        public Vector2 position;
        public Vector2 pressPosition;
        public Vector2 delta;
        public GameObject pointerPress;
        public GameObject pointerDrag;
        public bool dragging;
        public bool eligibleForClick;
    }

    /// <summary>
    /// pixelDragThreshold is static here, so one value holds for all. In the engine it is a
    /// property of each EventSystem instance, also 10 by default.
    /// </summary>
    public class EventSystem : Behaviour
    {
        /// <summary>How far, in pixels, the pointer moves before a drag begins.</summary>
        public static int pixelDragThreshold = 10;

        private static PointerEventData current;

        /// <summary>The object that a pointer at this world point would hit, or null.</summary>
        public static GameObject Raycast(Vector2 world) =>
            Object.FindObjectsOfType<Collider2D>().Where(c => c.OverlapPoint(world))
                .OrderByDescending(c => c.GetComponent<SpriteRenderer>()?.sortingOrder ?? 0)
                .ThenBy(c => c.transform.position.z)
                .Select(c => c.gameObject).FirstOrDefault();

        private static Vector2 ToScreen(Vector2 world)
        {
            Camera camera = Camera.main ?? throw new InvalidOperationException("The scene has no camera.");
            return camera.WorldToScreenPoint(world);
        }

        private static Vector2 ToWorld(Vector2 screen) => Camera.main.ScreenToWorldPoint(screen);

        private static bool Handles<T>(GameObject go) =>
            go != null && go.components.Any(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled));

        private static GameObject Handler<T>(GameObject go)
        {
            for (Transform t = go?.transform; t != null; t = t.parent)
                if (Handles<T>(t.gameObject)) return t.gameObject;
            return null;
        }

        private static GameObject Execute<T>(GameObject go, Action<T> call)
        {
            if (!Handles<T>(go)) return null;
            foreach (Component c in go.components.ToList())
                if (c is T handler && (!(c is Behaviour b) || b.isActiveAndEnabled)) call(handler);
            return go;
        }

        private static GameObject ExecuteHierarchy<T>(GameObject go, Action<T> call) => Execute(Handler<T>(go), call);

        public static void PointerDown(Vector2 world)
        {
            Vector2 screen = ToScreen(world);
            Input.mousePosition = screen;
            Input.SetMouseButton(true);
            current = new PointerEventData { position = screen, pressPosition = screen, eligibleForClick = true };
            GameObject hit = Raycast(world);
            current.pointerPress = ExecuteHierarchy<IPointerDownHandler>(hit, h => h.OnPointerDown(current)) ?? Handler<IPointerClickHandler>(hit);
            current.pointerDrag = Handler<IDragHandler>(hit);
        }

        public static void PointerMove(Vector2 world)
        {
            Vector2 screen = ToScreen(world);
            Input.mousePosition = screen;
            if (current == null) return;
            current.delta = screen - current.position;
            current.position = screen;
            if (current.pointerDrag == null) return;
            if (!current.dragging && (screen - current.pressPosition).magnitude >= pixelDragThreshold)
            {
                Execute<IBeginDragHandler>(current.pointerDrag, h => h.OnBeginDrag(current));
                current.dragging = true;
                if (current.pointerPress != current.pointerDrag)
                {
                    Execute<IPointerUpHandler>(current.pointerPress, h => h.OnPointerUp(current));
                    current.eligibleForClick = false;
                    current.pointerPress = null;
                }
            }
            if (current.dragging) Execute<IDragHandler>(current.pointerDrag, h => h.OnDrag(current));
        }

        public static void PointerUp()
        {
            Input.SetMouseButton(false);
            if (current == null) return;
            PointerEventData data = current;
            current = null;
            GameObject hit = Raycast(ToWorld(data.position));
            Execute<IPointerUpHandler>(data.pointerPress, h => h.OnPointerUp(data));
            if (data.pointerPress != null && data.pointerPress == Handler<IPointerClickHandler>(hit) && data.eligibleForClick)
                Execute<IPointerClickHandler>(data.pointerPress, h => h.OnPointerClick(data));
            if (data.dragging)
            {
                ExecuteHierarchy<IDropHandler>(hit, h => h.OnDrop(data));
                Execute<IEndDragHandler>(data.pointerDrag, h => h.OnEndDrag(data));
            }
        }

        internal static void ResetPointer() => current = null;
    }
}
