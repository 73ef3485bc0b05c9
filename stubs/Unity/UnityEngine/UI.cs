// Stand-in for Unity's UI and event system (UnityEngine.UI, UnityEngine.EventSystems): widget state and the host's tap.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Font font;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public float fillAmount = 1;
        public Color color = Color.white;
    }

    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }

    public class Slider : MonoBehaviour
    {
        public float value;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { listeners.ToList().ForEach(l => l()); }
        }
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>
        /// Reads only the field, unlike Unity, which also checks parent CanvasGroups.
        /// </summary>
        public bool IsInteractable() { return interactable; }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler
    {
    }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }

    public class PointerEventData
    {
    }

    public static class EventSystem
    {
        /// <summary>
        /// Unity's EventSystem is a component without Tap; this sends pointer down, pointer up,
        /// then the Button click straight to the target, skipping raycasts and logging handler
        /// errors instead of stopping.
        /// </summary>
        public static void Tap(GameObject target)
        {
            PointerEventData data = new PointerEventData();
            run(target, () => target.GetComponents<IPointerDownHandler>().Where(on).ToList().ForEach(h => h.OnPointerDown(data)));
            run(target, () => target.GetComponents<IPointerUpHandler>().Where(on).ToList().ForEach(h => h.OnPointerUp(data)));
            Button b = target.GetComponent<Button>();
            run(target, () => { if (b != null && b.enabled && b.interactable) b.onClick.Invoke(); });
        }

        static bool on(object h) { return ((Behaviour)h).enabled; }

        static void run(GameObject target, Action a)
        {
            if (!target.activeInHierarchy) return;
            try { a(); }
            catch (Exception e) { Debug.LogError(e); }
        }
    }
}
