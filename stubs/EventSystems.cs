// Stand-in for the Unity event system (UnityEngine.EventSystems: the pointer handler interfaces, PointerEventData, EventSystem, UIBehaviour).
// The host plays the event system's part through Pointer: it calls the handlers of the object under the pointer.
using System.Linq;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }
    public interface IScrollHandler : IEventSystemHandler { void OnScroll(PointerEventData eventData); }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public Vector2 scrollDelta;
        public GameObject pointerEnter;
    }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        static EventSystem currentSystem;
        public static EventSystem current => currentSystem ??= new GameObject("EventSystem").AddComponent<EventSystem>();
        /// <summary>The UI object the pointer is over, as the host last moved it.</summary>
        public GameObject hovered { get; internal set; }
        public bool IsPointerOverGameObject() => hovered && hovered.activeInHierarchy;
        internal static void Forget() => currentSystem = null;
    }

    /// <summary>Host side: delivers pointer events to the first object, from the target up its parents, that handles them, as the event system would.</summary>
    public static class Pointer
    {
        /// <summary>Whether a raycast reaches the target: its graphic takes raycasts and no canvas group above it blocks them.</summary>
        public static bool Reaches(GameObject target)
        {
            var graphic = target.GetComponent<UI.Graphic>();
            for (var t = target.transform; t != null; t = t.parent)
                if (t.GetComponent<CanvasGroup>() is CanvasGroup g && !g.blocksRaycasts) return false;
            return graphic == null || graphic.raycastTarget;
        }

        /// <summary>The handlers on the first object, from the target up its parents, that has any; none when no raycast reaches the target.</summary>
        static T[] Handlers<T>(GameObject target) where T : class
        {
            if (!Reaches(target)) return new T[0];
            for (var t = target.transform; t != null; t = t.parent)
            {
                var found = t.gameObject.GetComponents<T>().Where(c => !(c is Behaviour b) || b.enabled).ToArray();
                if (found.Length > 0) return found;
            }
            return new T[0];
        }
        static PointerEventData Data(GameObject target) => new PointerEventData { position = Input.mousePosition, pointerEnter = target };

        public static void Enter(GameObject target) { EventSystem.current.hovered = target; foreach (var h in Handlers<IPointerEnterHandler>(target)) h.OnPointerEnter(Data(target)); }
        public static void Exit(GameObject target) { if (EventSystem.current.hovered == target) EventSystem.current.hovered = null; foreach (var h in Handlers<IPointerExitHandler>(target)) h.OnPointerExit(Data(target)); }
        public static void Down(GameObject target) { Input.mouseButtons[0] = true; foreach (var h in Handlers<IPointerDownHandler>(target)) h.OnPointerDown(Data(target)); }
        public static void Up(GameObject target) { Input.mouseButtons[0] = false; foreach (var h in Handlers<IPointerUpHandler>(target)) h.OnPointerUp(Data(target)); }
        /// <summary>A whole click: down, up, then click.</summary>
        public static void Click(GameObject target) { Down(target); Up(target); foreach (var h in Handlers<IPointerClickHandler>(target)) h.OnPointerClick(Data(target)); }
        public static void Scroll(GameObject target, Vector2 delta) { var d = Data(target); d.scrollDelta = delta; foreach (var h in Handlers<IScrollHandler>(target)) h.OnScroll(d); }
        /// <summary>The mouse messages that Unity sends to an object with a collider.</summary>
        public static void Mouse(GameObject target, string message)
        {
            foreach (var mb in target.GetComponents<MonoBehaviour>()) if (mb.enabled) Engine.Send(mb, message);
        }
    }
}
