// Stand-in for the Unity engine: UnityEngine.UI, UnityEngine.EventSystems and UnityEngine.Events.
// The UI components hold their state and raise their events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public abstract class UnityEventBase
    {
        protected readonly List<Delegate> listeners = new List<Delegate>();

        /// <summary>The listeners that a prefab holds (a bundle's listener line): they stay through RemoveAllListeners.</summary>
        internal readonly List<PersistentCall> persistent = new List<PersistentCall>();

        public void RemoveAllListeners()
        {
            listeners.Clear();
        }

        protected void InvokePersistent(object arg)
        {
            foreach (PersistentCall call in persistent.ToList())
            {
                call.Invoke(arg);
            }
        }
    }

    /// <summary>A listener saved in a prefab: a method of a component, given the event's argument or the one saved with it.</summary>
    internal sealed class PersistentCall
    {
        public Object target;
        public string method;
        public string argument;
        public Object reference;

        public void Invoke(object eventArg)
        {
            if (target == null)
            {
                return;
            }
            MethodInfo m = target.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public)
                .Where(x => x.Name == method && x.GetParameters().Length <= 1)
                .OrderBy(x => x.GetParameters().Length == (argument != null || eventArg != null ? 1 : 0) ? 0 : 1).First();
            ParameterInfo[] ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { reference ?? (argument == null ? eventArg : Convert.ChangeType(argument.Trim('"'), ps[0].ParameterType, CultureInfo.InvariantCulture)) };
            try
            {
                m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            InvokePersistent(null);
            foreach (UnityAction a in listeners.ToList())
            {
                a();
            }
        }
    }

    public abstract class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            InvokePersistent(arg0);
            foreach (UnityAction<T0> a in listeners.ToList())
            {
                a(arg0);
            }
        }

        /// <summary>Sets the component's value and raises the event when it changes, as the user's input does (not while a bundle builds its prefab).</summary>
        internal void Change(ref T0 field, T0 value)
        {
            if (!EqualityComparer<T0>.Default.Equals(field, value))
            {
                field = value;
                if (!Engine.buildingAsset)
                {
                    Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void Start()
        {
        }

        public virtual bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public abstract class AbstractEventData
    {
    }

    public class BaseEventData : AbstractEventData
    {
        public GameObject selectedObject { get; set; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 delta { get; set; }
    }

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

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public enum EventTriggerType
    {
        PointerEnter,
        PointerExit,
        PointerDown,
        PointerUp,
        PointerClick
    }

    /// <summary>Raises the entry of each pointer event that the prefab saved.</summary>
    public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
    {
        public class TriggerEvent : UnityEngine.Events.UnityEvent<BaseEventData>
        {
        }

        public class Entry
        {
            public EventTriggerType eventID;
            public TriggerEvent callback = new TriggerEvent();
        }

        public List<Entry> triggers = new List<Entry>();

        void Execute(EventTriggerType id, BaseEventData eventData)
        {
            foreach (Entry entry in triggers.Where(e => e.eventID == id).ToList())
            {
                entry.callback.Invoke(eventData);
            }
        }

        public virtual void OnPointerDown(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerDown, eventData);
        }

        public virtual void OnPointerUp(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerUp, eventData);
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            Execute(EventTriggerType.PointerClick, eventData);
        }
    }

    public interface IBeginDragHandler : IEventSystemHandler
    {
        void OnBeginDrag(PointerEventData eventData);
    }

    public interface IDragHandler : IEventSystemHandler
    {
        void OnDrag(PointerEventData eventData);
    }

    public interface IEndDragHandler : IEventSystemHandler
    {
        void OnEndDrag(PointerEventData eventData);
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;
    using UnityEngine.EventSystems;

    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public virtual Material material { get; set; }
        public bool raycastTarget { get; set; } = true;

        /// <summary>
        /// Sets the colour's alpha at once and ignores duration and ignoreTimeScale, while Unity
        /// fades the renderer's alpha over time and leaves color unchanged.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = color;
            c.a = alpha;
            color = c;
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        public virtual string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public HorizontalWrapMode horizontalOverflow { get; set; }

        /// <summary>
        /// Estimates the width from the longest line's character count, where Unity measures the
        /// font's glyphs: "ab\ncde" at fontSize 14 gives 3 * 14 * 0.5 = 21.
        /// </summary>
        public virtual float preferredWidth
        {
            get { return (text ?? "").Split('\n').Max(l => l.Length) * fontSize * 0.5f; }
        }

        /// <summary>
        /// Counts lines times fontSize times 1.2, so "ab\ncde" at fontSize 14 gives 2 * 14 * 1.2 =
        /// 33.6, not a measured font height.
        /// </summary>
        public virtual float preferredHeight
        {
            get { return (text ?? "").Split('\n').Length * fontSize * 1.2f; }
        }
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;

        /// <summary>
        /// Does nothing here, while Unity resizes the image to its sprite's size.
        /// </summary>
        public void SetNativeSize()
        {
        }
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        public ToggleGroup group;

        bool on;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        /// <summary>Raises onValueChanged when it changes; one turned on turns off the others of its group.</summary>
        public bool isOn
        {
            get { return on; }
            set
            {
                if (value && group != null && !Engine.buildingAsset)
                {
                    foreach (Toggle other in Engine.roots.ToList().SelectMany(r => r.GetComponentsInChildren<Toggle>()).Where(t => t != this && t.group == group))
                    {
                        other.isOn = false;
                    }
                }
                onValueChanged.Change(ref on, value);
            }
        }
    }

    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float>
        {
        }

        float current;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;
        public SliderEvent onValueChanged { get; set; } = new SliderEvent();

        public virtual float value
        {
            get { return current; }
            set
            {
                float v = Math.Max(minValue, Math.Min(maxValue, value));
                if (v != current)
                {
                    current = v;
                    onValueChanged.Invoke(v);
                }
            }
        }
    }

    public class Scrollbar : Selectable
    {
        public class ScrollEvent : UnityEvent<float>
        {
        }

        float current;

        public ScrollEvent onValueChanged { get; set; } = new ScrollEvent();

        /// <summary>Raises onValueChanged when it changes, as dragging does.</summary>
        public float value
        {
            get { return current; }
            set { onValueChanged.Change(ref current, value); }
        }
    }

    public class InputField : Selectable
    {
        public enum InputType
        {
            Standard,
            AutoCorrect,
            Password
        }

        public class OnChangeEvent : UnityEvent<string>
        {
        }

        string current = "";

        public class SubmitEvent : UnityEvent<string>
        {
        }

        public OnChangeEvent onValueChanged { get; set; } = new OnChangeEvent();

        /// <summary>Raised by the host when the typing ends (its Invoke with the text).</summary>
        public SubmitEvent onEndEdit { get; set; } = new SubmitEvent();

        /// <summary>Raises onValueChanged when it changes, as typing does.</summary>
        public string text
        {
            get { return current; }
            set { onValueChanged.Change(ref current, value); }
        }

        public InputType inputType { get; set; }
        public bool isFocused { get; private set; }
        public Text textComponent { get; set; }

        /// <summary>
        /// The field counts as focused at once and stays so, where Unity activates it on its next
        /// update.
        /// </summary>
        public void ActivateInputField()
        {
            isFocused = true;
        }
    }

    public class ScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
    {
        public enum MovementType
        {
            Unrestricted,
            Elastic,
            Clamped
        }

        public class ScrollRectEvent : UnityEvent<Vector2>
        {
        }

        Vector2 position = new Vector2(0f, 1f);

        public MovementType movementType { get; set; } = MovementType.Elastic;
        public ScrollRectEvent onValueChanged { get; set; } = new ScrollRectEvent();

        /// <summary>Where the content is scrolled to, (0, 1) at the top; raises onValueChanged when it changes, as scrolling does.</summary>
        public Vector2 normalizedPosition
        {
            get { return position; }
            set { onValueChanged.Change(ref position, value); }
        }

        /// <summary>
        /// The three drag handlers are empty, so dragging moves nothing and changes no position,
        /// unlike Unity's ScrollRect.
        /// </summary>
        public virtual void OnBeginDrag(PointerEventData eventData)
        {
        }

        public virtual void OnDrag(PointerEventData eventData)
        {
        }

        public virtual void OnEndDrag(PointerEventData eventData)
        {
        }
    }

    public class ToggleGroup : UIBehaviour
    {
    }

    public class Mask : UIBehaviour
    {
    }

    public class GraphicRaycaster : UIBehaviour
    {
    }

    public class LayoutElement : UIBehaviour
    {
        public float minHeight;
    }

    public class VertexHelper
    {
        readonly List<UIVertex> vertices = new List<UIVertex>();

        public void Clear()
        {
            vertices.Clear();
        }

        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.AddRange(vertices);
        }

        public void AddUIVertexTriangleStream(List<UIVertex> verts)
        {
            vertices.AddRange(verts);
        }
    }

    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class Shadow : BaseMeshEffect
    {
        public Color effectColor { get; set; }

        /// <summary>
        /// Adds no vertices, so neither Shadow nor Outline changes the mesh, while Unity adds
        /// offset copies in effectColor.
        /// </summary>
        public override void ModifyMesh(VertexHelper vh)
        {
        }
    }

    public class Outline : Shadow
    {
    }
}
