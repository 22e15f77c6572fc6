// Stand-in for the Unity engine: the player loop that a host drives (Engine.Step), coroutines,
// yield instructions, Time, and the copying that Instantiate does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>The host's handle on the player loop: one Step is one frame.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroys = new List<KeyValuePair<Object, float>>();
        internal static bool buildingAsset;
        internal static readonly Stopwatch clock = Stopwatch.StartNew();
        internal static float lastFrame;

        /// <summary>Runs one frame: Start, FixedUpdate, Update, coroutines, Invoke, LateUpdate, OnGUI, then the destroys due.</summary>
        public static void Step()
        {
            float now = (float)clock.Elapsed.TotalSeconds;
            Time.deltaTime = now - lastFrame;
            lastFrame = now;
            Time.time = now;
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (!mb.started && mb.Live && mb.enabled)
                {
                    mb.started = true;
                    mb.Message("Start");
                }
            }
            Call("FixedUpdate");
            Call("Update");
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                foreach (Coroutine c in mb.coroutines.ToList())
                {
                    if (mb.Live && !c.done)
                    {
                        c.Step();
                    }
                    if (c.done)
                    {
                        mb.coroutines.Remove(c);
                    }
                }
                foreach (KeyValuePair<string, float> due in mb.invokes.Where(i => i.Value <= Time.time).ToList())
                {
                    mb.invokes.Remove(due);
                    if (!mb.destroyed)
                    {
                        mb.Message(due.Key);
                    }
                }
            }
            Call("LateUpdate");
            GUILayout.labels.Clear();
            Call("OnGUI");
            foreach (KeyValuePair<Object, float> d in pendingDestroys.Where(d => d.Value <= Time.time).ToList())
            {
                pendingDestroys.Remove(d);
                d.Key.DestroyNow();
            }
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.started && mb.Live && mb.enabled)
                {
                    mb.Message(message);
                }
            }
        }

        /// <summary>The labels that OnGUI drew in the last frame.</summary>
        public static IList<string> Labels
        {
            get { return GUILayout.labels.AsReadOnly(); }
        }

        /// <summary>Runs frames until the condition holds or the seconds run out; true if it held.</summary>
        public static bool RunUntil(Func<bool> condition, float seconds)
        {
            float end = (float)clock.Elapsed.TotalSeconds + seconds;
            while (!condition())
            {
                if (clock.Elapsed.TotalSeconds > end)
                {
                    return false;
                }
                Step();
                Thread.Sleep(2);
            }
            return true;
        }

        /// <summary>Runs frames for the given seconds.</summary>
        public static void Run(float seconds)
        {
            RunUntil(() => false, seconds);
        }

        /// <summary>Sends OnApplicationPause to every live component, as the player does when the app goes to the background and back.</summary>
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour mb in behaviours.ToList())
            {
                if (mb.Live)
                {
                    mb.Message("OnApplicationPause", paused);
                }
            }
        }

        /// <summary>Destroys every object, as when the player quits.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToList())
            {
                go.DestroyNow();
            }
            pendingDestroys.Clear();
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            pendingDestroys.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
        }

        internal static void HierarchyChanged(GameObject go, bool active)
        {
            foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToList())
            {
                if (active)
                {
                    mb.Activate();
                }
                else
                {
                    mb.Deactivate();
                }
            }
            foreach (Transform child in go.transform.children.ToList())
            {
                if (child.gameObject.activeSelf)
                {
                    HierarchyChanged(child.gameObject, active);
                }
            }
        }
    }

    public class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waiting;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            stack.Push(routine);
        }

        bool Waiting()
        {
            if (waiting == null)
            {
                return false;
            }
            WaitForSeconds s = waiting as WaitForSeconds;
            if (s != null)
            {
                return Time.time < s.until;
            }
            CustomYieldInstruction custom = waiting as CustomYieldInstruction;
            if (custom != null)
            {
                return custom.keepWaiting;
            }
            AsyncOperation op = waiting as AsyncOperation;
            if (op != null)
            {
                return !op.isDone;
            }
            Coroutine other = waiting as Coroutine;
            if (other != null)
            {
                return !other.done;
            }
            return false;
        }

        internal void Step()
        {
            while (!done)
            {
                if (Waiting())
                {
                    return;
                }
                bool first = waiting is IEnumerator;
                waiting = null;
                IEnumerator top = stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0)
                    {
                        done = true;
                    }
                    continue;
                }
                object current = top.Current;
                IEnumerator nested = current as IEnumerator;
                if (nested != null && !(current is CustomYieldInstruction))
                {
                    stack.Push(nested);
                    continue;
                }
                WaitForSeconds s = current as WaitForSeconds;
                if (s != null)
                {
                    s.until = Time.time + s.seconds;
                }
                // as in the player, a coroutine that yields goes on in a later frame at the earliest
                waiting = current ?? new object();
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        internal float until;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current
        {
            get { return null; }
        }

        public bool MoveNext()
        {
            return keepWaiting;
        }

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting
        {
            get { return !predicate(); }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    static class Cloner
    {
        public static Object Clone(Object original)
        {
            GameObject go = original as GameObject;
            Component comp = original as Component;
            if (go == null && comp == null)
            {
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            GameObject source = go ?? comp.gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CopyTree(source, null, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToList())
            {
                if (pair.Key is Component && !(pair.Key is Transform))
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            if (clone.activeInHierarchy)
            {
                Engine.HierarchyChanged(clone, true);
            }
            return go != null ? clone : map[comp];
        }

        static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            bool asset = Engine.buildingAsset;
            Engine.buildingAsset = true;
            GameObject copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
            Engine.buildingAsset = asset;
            copy.isAsset = asset;
            if (!source.activeSelf)
            {
                copy.SetActive(false);
            }
            map[source] = copy;
            map[source.transform] = copy.transform;
            Transform t = copy.transform;
            t.localPosition = source.transform.localPosition;
            t.localScale = source.transform.localScale;
            RectTransform rt = t as RectTransform;
            if (rt != null)
            {
                RectTransform srt = (RectTransform)source.transform;
                rt.sizeDelta = srt.sizeDelta;
                rt.pivot = srt.pivot;
                rt.anchorMin = srt.anchorMin;
                rt.anchorMax = srt.anchorMax;
            }
            foreach (Component c in source.components)
            {
                if (c is Transform)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(cc);
                if (cc is Behaviour)
                {
                    ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
                }
                map[c] = cc;
            }
            if (parent == null)
            {
                if (!asset)
                {
                    Engine.roots.Add(copy);
                }
            }
            else
            {
                copy.transform.SetParent(parent, false);
            }
            foreach (Transform child in source.transform.children)
            {
                CopyTree(child.gameObject, copy.transform, map);
            }
            return copy;
        }

        static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
            {
                bool engine = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.Attributes.HasFlag(FieldAttributes.NotSerialized) || (f.IsInitOnly && !engine) || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                    {
                        continue;
                    }
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            UnityEngine.Events.UnityEventBase evt = value as UnityEngine.Events.UnityEventBase;
            if (evt != null)
            {
                // a copy keeps the listeners that the prefab holds, aimed at the copy's components
                UnityEngine.Events.UnityEventBase copy = (UnityEngine.Events.UnityEventBase)Activator.CreateInstance(evt.GetType());
                copy.persistent.AddRange(evt.persistent.Select(c => new UnityEngine.Events.PersistentCall { target = (Object)Remap(c.target, map), method = c.method, argument = c.argument, reference = (Object)Remap(c.reference, map) }));
                return copy;
            }
            EventSystems.EventTrigger.Entry entry = value as EventSystems.EventTrigger.Entry;
            if (entry != null)
            {
                return new EventSystems.EventTrigger.Entry { eventID = entry.eventID, callback = (EventSystems.EventTrigger.TriggerEvent)Remap(entry.callback, map) };
            }
            Object o = value as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Array array = value as Array;
            if (array != null)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            IList list = value as IList;
            if (list != null && value.GetType().IsGenericType)
            {
                IList copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(Remap(item, map));
                }
                return copy;
            }
            return value;
        }
    }
}
