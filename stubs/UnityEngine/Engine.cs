// Stand-in for the Unity engine: the scene, the frame loop, messages, coroutines, trigger physics and
// mouse messages. Its public members are the driver that the example and the tests use in place of
// the editor's scenes and a real screen, mouse and keyboard.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class Engine
    {
        // Input as the driver sets it: pointer in screen pixels (0,0 bottom left), keys by name.
        public static Vector3 pointer = new Vector3(800, 500, 0);
        public static bool leftButton;
        public static float scroll;
        public static readonly HashSet<string> keys = new HashSet<string>();
        public static bool quit;

        internal static readonly Dictionary<object, Action> levels = new Dictionary<object, Action>();
        internal static Action loadLevel;
        internal static readonly List<Action> additive = new List<Action>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Camera> cameras = new List<Camera>();
        static readonly List<BoxCollider> colliders = new List<BoxCollider>();
        static readonly List<Rigidbody> bodies = new List<Rigidbody>();
        static readonly List<MonoBehaviour> updaters = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> starting = new List<MonoBehaviour>();
        static int frame;
        static int hold; // while above 0 a level or a clone is being built, and Awake waits for it
        static BoxCollider hover, pressed;
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();
        const float Cell = 20;
        static readonly Dictionary<(int, int), List<BoxCollider>> grid = new Dictionary<(int, int), List<BoxCollider>>();
        static float reach; // half the widest collider, so a look-up around a point finds every box over it
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<Type, FieldInfo[]> fields = new Dictionary<Type, FieldInfo[]>();

        /// <summary>
        /// WaitForSeconds is measured against this clock, which gains exactly 1/60 s per Frame
        /// however long the frame took. Unity's scaled time instead follows the real length of each
        /// frame.
        /// </summary>
        internal static double time { get { return frame / 60.0; } }

        /// <summary>Registers what a scene would hold, under its build index and its name.</summary>
        public static void Level(int index, string name, Action build)
        {
            levels[index] = build;
            levels[name] = build;
        }

        /// <summary>Keeps an object and its children out of the scene: not found, updated or awoken.</summary>
        public static void Prefab(GameObject go)
        {
            foreach (GameObject g in Tree(go)) g.prefab = true;
            Prune();
        }

        /// <summary>Empties the scene and the input, and sets the clock back to 0.</summary>
        public static void Reset()
        {
            Clear();
            frame = 0;
            keys.Clear();
            leftButton = quit = false;
            scroll = 0;
            pointer = new Vector3(800, 500, 0);
            loadLevel = null;
            additive.Clear();
            Input.Begin();
        }

        public static void Run(float seconds)
        {
            for (int i = Math.Max(1, (int)Math.Round(seconds * 60)); i > 0 && !quit; i--) Frame();
        }

        /// <summary>One frame: triggers, mouse, Start, Update, coroutines, then destroys and level loads.</summary>
        public static void Frame()
        {
            frame++;
            Input.Begin();
            Physics();
            Mouse();
            foreach (MonoBehaviour b in starting.ToArray())
                if (b.enabled && Live(b) && starting.Remove(b))
                {
                    b.started = true;
                    Call(b, "Start", null);
                }
            foreach (MonoBehaviour b in updaters.ToArray())
                if (b.started && b.enabled && Live(b)) Call(b, "Update", null);
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && Live(c.owner) && frame > c.frame && time >= c.until - 1e-6 && (c.waitFor == null || c.waitFor.done)) Step(c);
            coroutines.RemoveAll(c => c.done);
            EndOfFrame();
        }

        /// <summary>Clicks the first active, interactable button on an object of that name.</summary>
        public static bool Click(string name)
        {
            return Active<Button>().Where(b => b.name == name).ToArray().Any(b => b.Click());
        }

        /// <summary>The components of type T on active objects, in scene order.</summary>
        public static IEnumerable<T> Active<T>() where T : Component
        {
            return objects.Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
        }

        internal static bool Live(Component c)
        {
            GameObject g = c.gameObject;
            return !g.prefab && !g.destroyed && g.activeInHierarchy;
        }

        static bool Gone(Component c) { return c.gameObject.destroyed || c.gameObject.prefab; }

        static void Prune()
        {
            objects.RemoveAll(g => g.destroyed || g.prefab);
            cameras.RemoveAll(Gone);
            colliders.RemoveAll(Gone);
            bodies.RemoveAll(Gone);
            updaters.RemoveAll(Gone);
            starting.RemoveAll(Gone);
            coroutines.RemoveAll(c => Gone(c.owner));
        }

        static void Clear()
        {
            foreach (GameObject go in objects) go.destroyed = true;
            objects = new List<GameObject>();
            coroutines = new List<Coroutine>();
            Prune();
            destroyQueue.Clear();
            touching.Clear();
            hover = pressed = null;
        }

        static void EndOfFrame()
        {
            if (destroyQueue.Count > 0)
            {
                foreach (GameObject go in destroyQueue.ToArray())
                {
                    foreach (GameObject g in Tree(go)) g.destroyed = true;
                    go.transform.parent = null;
                }
                destroyQueue.Clear();
                Prune();
            }
            if (loadLevel != null)
            {
                Action level = loadLevel;
                loadLevel = null;
                Clear();
                Build(level);
            }
            Action[] loads = additive.ToArray();
            additive.Clear();
            foreach (Action level in loads) Build(level);
        }

        static void Build(Action level)
        {
            hold++;
            level();
            hold--;
            Awaken(objects.ToArray());
        }

        internal static IEnumerable<GameObject> Tree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Tree(child.gameObject)) yield return g;
        }

        internal static void Added(Component c)
        {
            if (c is Camera) cameras.Add((Camera)c);
            if (c is BoxCollider) colliders.Add((BoxCollider)c);
            if (c is Rigidbody) bodies.Add((Rigidbody)c);
            MonoBehaviour b = c as MonoBehaviour;
            if (b == null) return;
            // As the inspector does, a serialized string starts as "" rather than null.
            foreach (FieldInfo f in Serialized(c.GetType()))
                if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
            if (Method(c.GetType(), "Update") != null) updaters.Add(b);
            Awaken(new[] { c.gameObject });
        }

        /// <summary>Awake for each behaviour not yet awoken on these objects, when active and not held.</summary>
        internal static void Awaken(IEnumerable<GameObject> gos)
        {
            if (hold > 0) return;
            foreach (GameObject go in gos.ToArray())
                if (!go.prefab && !go.destroyed && go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b == null || b.awoken) continue;
                        b.awoken = true;
                        Call(b, "Awake", null);
                        if (Method(b.GetType(), "Start") == null) b.started = true;
                        else starting.Add(b);
                    }
        }

        internal static MethodInfo Method(Type type, string name)
        {
            MethodInfo m;
            if (!methods.TryGetValue((type, name), out m))
            {
                for (Type t = type; m == null && t != typeof(Component); t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
                methods[(type, name)] = m;
            }
            return m;
        }

        /// <summary>Calls a method by name, public or private, passing the value when it takes one.</summary>
        internal static bool Call(MonoBehaviour b, string name, object value)
        {
            MethodInfo m = Method(b.GetType(), name);
            if (m == null) return false;
            try
            {
                m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
            return true;
        }

        internal static bool Send(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.components.ToArray())
                if (c is MonoBehaviour && Call((MonoBehaviour)c, name, value)) received = true;
            return received;
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>null waits a frame, WaitForSeconds the game time (at least a frame), a Coroutine its end.</summary>
        static void Step(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            // Any yielded value other than WaitForSeconds or a Coroutine is treated like null and
            // waits one frame. Unity instead resumes WaitForEndOfFrame later in the same frame.
            WaitForSeconds wait = c.routine.Current as WaitForSeconds;
            c.frame = frame;
            c.waitFor = c.routine.Current as Coroutine;
            c.until = wait == null ? 0 : time + wait.seconds;
        }

        /// <summary>Public and [SerializeField] fields, as the inspector keeps them.</summary>
        static FieldInfo[] Serialized(Type type)
        {
            FieldInfo[] found;
            if (!fields.TryGetValue(type, out found))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                for (Type t = type; t != typeof(Object); t = t.BaseType)
                    list.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(f => !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))));
                fields[type] = found = list.ToArray();
            }
            return found;
        }

        /// <summary>Copies the hierarchy as Instantiate does and awakes the copy.</summary>
        internal static GameObject Clone(GameObject original, Vector3? position)
        {
            Dictionary<object, object> map = new Dictionary<object, object>();
            hold++;
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            if (position != null) copy.transform.position = position.Value;
            foreach (KeyValuePair<object, object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    foreach (FieldInfo f in Serialized(pair.Key.GetType()))
                        f.SetValue(pair.Value, Remap(f.GetValue(pair.Key), map));
            hold--;
            Awaken(Tree(copy));
            return copy;
        }

        static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
        {
            GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
            go.transform.position = source.transform.position;
            map[source] = go;
            map[source.transform] = go.transform;
            foreach (Component c in source.components)
                if (!(c is Transform)) map[c] = go.AddComponent(c.GetType());
            foreach (Transform child in source.transform.children)
                CopyTree(child.gameObject, map).transform.parent = go.transform;
            return go;
        }

        /// <summary>References into the copied hierarchy point at the copies; lists, arrays and materials are copied.</summary>
        static object Remap(object value, Dictionary<object, object> map)
        {
            object mapped;
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (map.TryGetValue(value, out mapped)) return mapped;
            if (value is Material) return ((Material)value).Copy();
            IList list = value as IList;
            if (list == null) return value;
            IList copy = value is Array ? Array.CreateInstance(value.GetType().GetElementType(), list.Count) : (IList)Activator.CreateInstance(value.GetType());
            for (int i = 0; i < list.Count; i++)
                if (copy.IsFixedSize) copy[i] = Remap(list[i], map);
                else copy.Add(Remap(list[i], map));
            return copy;
        }

        static IEnumerable<BoxCollider> Near(Vector3 p, float rx, float ry)
        {
            List<BoxCollider> cell;
            for (int x = (int)Math.Floor((p.x - rx) / Cell); x <= (int)Math.Floor((p.x + rx) / Cell); x++)
                for (int y = (int)Math.Floor((p.y - ry) / Cell); y <= (int)Math.Floor((p.y + ry) / Cell); y++)
                    if (grid.TryGetValue((x, y), out cell))
                        foreach (BoxCollider c in cell) yield return c;
        }

        /// <summary>
        /// Boxes are treated as world-axis extents centred on the object's position. Unity's
        /// BoxCollider also applies its center, the transform's scale and rotation.
        /// </summary>
        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            Vector3 d = a.transform.position - b.transform.position, s = (a.size + b.size) * 0.5f;
            return Math.Abs(d.x) < s.x && Math.Abs(d.y) < s.y && Math.Abs(d.z) < s.z;
        }

        /// <summary>Pairs with a rigidbody on one side and a trigger on either get OnTriggerEnter, then OnTriggerStay.</summary>
        static void Physics()
        {
            foreach (List<BoxCollider> cell in grid.Values) cell.Clear();
            reach = 0;
            foreach (BoxCollider c in colliders)
                if (Live(c))
                {
                    List<BoxCollider> cell;
                    (int, int) key = ((int)Math.Floor(c.transform.position.x / Cell), (int)Math.Floor(c.transform.position.y / Cell));
                    if (!grid.TryGetValue(key, out cell)) grid[key] = cell = new List<BoxCollider>();
                    cell.Add(c);
                    reach = Math.Max(reach, Math.Max(c.size.x, c.size.y) / 2);
                }
            HashSet<(BoxCollider, BoxCollider)> now = new HashSet<(BoxCollider, BoxCollider)>();
            List<(BoxCollider, BoxCollider)> pairs = new List<(BoxCollider, BoxCollider)>();
            foreach (Rigidbody body in bodies.ToArray())
                if (Live(body))
                    foreach (BoxCollider a in body.gameObject.components.OfType<BoxCollider>())
                        foreach (BoxCollider b in Near(a.transform.position, a.size.x / 2 + reach, a.size.y / 2 + reach))
                            if (b != a && (a.isTrigger || b.isTrigger) && Overlap(a, b) && !now.Contains((b, a)) && now.Add((a, b)))
                                pairs.Add((a, b));
            foreach ((BoxCollider a, BoxCollider b) in pairs)
            {
                string message = touching.Contains((a, b)) || touching.Contains((b, a)) ? "OnTriggerStay" : "OnTriggerEnter";
                if (Live(a) && Live(b)) Send(a.gameObject, message, b);
                if (Live(a) && Live(b)) Send(b.gameObject, message, a);
            }
            // A pair that stops overlapping simply drops out of touching. No OnTriggerExit is
            // sent, where Unity would send one.
            touching = now;
        }

        /// <summary>The collider under the pointer (main camera, not layer 2, nearest the camera) gets the mouse messages.</summary>
        static void Mouse()
        {
            BoxCollider hit = null;
            Camera cam = Camera.main;
            if (cam != null)
            {
                Vector3 p = cam.ScreenToWorldPoint(pointer);
                foreach (BoxCollider c in Near(p, reach, reach))
                {
                    Vector3 d = c.transform.position - p;
                    if (c.gameObject.layer != 2 && Math.Abs(d.x) < c.size.x / 2 && Math.Abs(d.y) < c.size.y / 2
                        && (hit == null || c.transform.position.z - c.size.z / 2 < hit.transform.position.z - hit.size.z / 2))
                        hit = c;
                }
            }
            // Only OnMouseEnter, OnMouseExit, OnMouseDown and OnMouseUp are sent. Unity also sends
            // OnMouseOver each hovered frame, OnMouseDrag while held, and OnMouseUpAsButton.
            if (hit != hover)
            {
                if (hover != null && Live(hover)) Send(hover.gameObject, "OnMouseExit", null);
                hover = hit;
                if (hit != null) Send(hit.gameObject, "OnMouseEnter", null);
            }
            if (Input.pressed && hit != null)
            {
                pressed = hit;
                Send(hit.gameObject, "OnMouseDown", null);
            }
            if (Input.released && pressed != null)
            {
                if (Live(pressed)) Send(pressed.gameObject, "OnMouseUp", null);
                pressed = null;
            }
        }
    }
}
