// Stand-in for the Unity engine (UnityEngine): its objects, components, messages and frame loop,
// only as far as this game calls them. Engine is the host's side: example/ builds the scene with
// Load, then runs frames with Step and Run, and ends with Quit.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { DontRequireReceiver }

    public class Object
    {
        public string name;
        internal bool destroyed;

        // 破棄済みや null は false
        public static implicit operator bool(Object obj)
        {
            return !ReferenceEquals(obj, null) && !obj.destroyed;
        }

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Engine.doomed.Add(obj);
            }
        }

        public static void DestroyImmediate(Object obj)
        {
            Engine.Remove(obj);
        }

        /// <summary>
        /// Empty in this stub, while Unity keeps the object alive through scene loads.
        /// </summary>
        public static void DontDestroyOnLoad(Object obj)
        {
        }

        /// <summary>
        /// Only a GameObject can be copied here; any other Object gives null and then a
        /// NullReferenceException, while Unity also clones a component together with its object.
        /// </summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject obj = original as GameObject;
            return (T)(Object)Engine.Copy(obj, obj.transform.position);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy(original as GameObject, position);
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool activeSelf = true;
        internal readonly bool prefab;

        // prefab: kept out of the scene; only its copies run
        public GameObject(string name, bool prefab = false)
        {
            this.name = name;
            this.prefab = prefab;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!prefab)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return !destroyed && !prefab && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// Compares whole names, so a name with a slash never matches as a path, unlike Unity's
        /// Find, which walks the hierarchy on slashes.
        /// </summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject obj in Engine.objects)
            {
                if (obj.name == name && obj.activeInHierarchy)
                {
                    return obj;
                }
            }
            return null;
        }

        /// <summary>
        /// Any tag string works here; Unity throws for a tag not defined in the project.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.FindAll(obj => obj.tag == tag && obj.activeInHierarchy).ToArray();
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t)
                {
                    found.Add(t);
                }
            }
            return found.ToArray();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (!Engine.loading && activeInHierarchy)
            {
                Engine.Awaken(this);
            }
            return c;
        }

        /// <summary>
        /// Only wakes components not yet woken; Unity would also call OnEnable or OnDisable, which
        /// this stub never calls.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value && !Engine.loading && activeInHierarchy)
            {
                Engine.Awaken(this);
            }
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (!Engine.Call(this, methodName, value))
            {
                Debug.Log("SendMessage " + methodName + " has no receiver!");
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Engine.Call(this, methodName, null);
            foreach (Transform child in transform.children.ToArray())
            {
                child.gameObject.BroadcastMessage(methodName, options);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(Tuple.Create(this, methodName, Engine.time + time));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localScale = new Vector3(1.0f, 1.0f, 1.0f);
        public Quaternion rotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get { return parentTransform; }
        }

        /// <summary>
        /// Adds the parent's position only, ignoring the parent's rotation and scale, which Unity
        /// applies.
        /// </summary>
        public Vector3 position
        {
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        // ワールド座標はそのまま
        public void SetParent(Transform newParent)
        {
            Vector3 world = position;
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
            position = world;
        }
    }

    /// <summary>
    /// The host's side of the engine: the scene's objects and the player loop.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly List<Tuple<MonoBehaviour, string, double>> invokes = new List<Tuple<MonoBehaviour, string, double>>();
        internal static List<Action> later = new List<Action>();
        internal static bool loading;
        internal static double time;
        static GameObject pressedOn;

        /// <summary>
        /// The scene's active objects.
        /// </summary>
        public static GameObject[] ActiveObjects()
        {
            return objects.FindAll(obj => obj.activeInHierarchy).ToArray();
        }

        /// <summary>
        /// An empty world, as at a fresh start of the program.
        /// </summary>
        public static void Reset()
        {
            foreach (GameObject obj in objects.ToArray())
            {
                Remove(obj);
            }
            doomed.Clear();
            invokes.Clear();
            later.Clear();
            time = 0.0;
            pressedOn = null;
            Input.Reset();
            PlayerPrefs.Reset();
            SceneManagement.SceneManager.Reset();
            AndroidJavaClass.granted.Clear();
            Purchasing.StoreListing.Reset();
            Application.Reset();
        }

        /// <summary>
        /// Loads a scene: build creates its objects and sets their fields, then each active one wakes.
        /// </summary>
        public static void Load(Action build)
        {
            loading = true;
            build();
            loading = false;
            foreach (GameObject obj in objects.ToArray())
            {
                if (obj.activeInHierarchy)
                {
                    Awaken(obj);
                }
            }
        }

        public static void Run(float seconds)
        {
            int frames = (int)Math.Round(seconds / Time.deltaTime);
            for (int i = 0; i < frames; i++)
            {
                Step();
            }
        }

        /// <summary>
        /// One frame: answers due from outside, Start, mouse events, Update, Invoke, then destruction.
        /// </summary>
        public static void Step()
        {
            List<Action> due = later;
            later = new List<Action>();
            foreach (Action action in due)
            {
                action();
            }

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start", null);
                }
            }

            Mouse();

            foreach (MonoBehaviour mb in Behaviours())
            {
                if (mb.started && Runs(mb))
                {
                    Call(mb, "Update", null);
                }
            }

            foreach (var invoke in invokes.ToArray())
            {
                if (invoke.Item3 <= time + 1e-6)
                {
                    invokes.Remove(invoke);
                    if (invoke.Item1)
                    {
                        Call(invoke.Item1, invoke.Item2, null);
                    }
                }
            }

            time += Time.deltaTime;
            foreach (Object obj in doomed.ToArray())
            {
                Remove(obj);
            }
            doomed.Clear();
            Input.wasHeld = Input.mouseHeld;
        }

        public static void Quit()
        {
            foreach (MonoBehaviour mb in Behaviours())
            {
                Call(mb, "OnApplicationQuit", null);
            }
        }

        static List<MonoBehaviour> Behaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject obj in objects.ToArray())
            {
                foreach (Component c in obj.components)
                {
                    if (c is MonoBehaviour mb)
                    {
                        list.Add(mb);
                    }
                }
            }
            return list;
        }

        static bool Runs(MonoBehaviour mb)
        {
            return mb && mb.enabled && mb.gameObject.activeInHierarchy;
        }

        // 押した時のコライダーと離した時のコライダーが同じならボタン扱い
        static void Mouse()
        {
            GameObject over = null;
            Camera camera = Camera.main;
            if (camera)
            {
                Vector3 point = camera.ScreenToWorldPoint(Input.mousePosition);
                foreach (GameObject obj in objects)
                {
                    BoxCollider2D box = obj.GetComponent<BoxCollider2D>();
                    Vector3 p = obj.transform.position;
                    // Tests the collider's size against the object's position only, ignoring the
                    // collider's offset and the object's scale, which Unity takes into account.
                    if (box && box.enabled && obj.activeInHierarchy &&
                        Math.Abs(point.x - p.x) <= box.size.x / 2 && Math.Abs(point.y - p.y) <= box.size.y / 2)
                    {
                        over = obj;
                    }
                }
            }
            if (over)
            {
                Call(over, "OnMouseOver", null);
            }
            if (Input.GetMouseButtonDown(0))
            {
                pressedOn = over;
            }
            if (!Input.mouseHeld && Input.wasHeld)
            {
                if (over && over == pressedOn)
                {
                    Call(over, "OnMouseUpAsButton", null);
                }
                pressedOn = null;
            }
        }

        internal static void Awaken(GameObject obj)
        {
            foreach (Component c in obj.components.ToArray())
            {
                if (c is MonoBehaviour mb && !mb.awoken && obj.activeInHierarchy)
                {
                    mb.awoken = true;
                    Call(mb, "Awake", null);
                }
            }
            foreach (Transform child in obj.transform.children.ToArray())
            {
                if (child.gameObject.activeInHierarchy)
                {
                    Awaken(child.gameObject);
                }
            }
        }

        internal static bool Call(GameObject obj, string methodName, object value)
        {
            bool received = false;
            foreach (Component c in obj.components.ToArray())
            {
                if (c is MonoBehaviour mb && mb && obj.activeInHierarchy)
                {
                    received |= Call(mb, methodName, value);
                }
            }
            return received;
        }

        // 名前で呼ぶ（引数は0か1つ）
        internal static bool Call(MonoBehaviour mb, string methodName, object value)
        {
            foreach (MethodInfo method in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                int count = method.GetParameters().Length;
                if (method.Name == methodName && (count == 0 || (count == 1 && value != null)))
                {
                    try
                    {
                        method.Invoke(mb, count == 0 ? null : new object[] { value });
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " in " + mb.GetType().Name + "." + methodName);
                        if (throwErrors)
                        {
                            System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                        }
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// False: an exception in a script is logged and the frame goes on, as in the engine.
        /// </summary>
        public static bool throwErrors;

        internal static GameObject Copy(GameObject original, Vector3 position)
        {
            GameObject copy = CopyTree(original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            if (copy.activeInHierarchy)
            {
                Awaken(copy);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent)
        {
            GameObject copy = new GameObject(original.name);
            copy.tag = original.tag;
            copy.activeSelf = original.activeSelf;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localScale = original.transform.localScale;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component c in original.components)
            {
                if (!(c is Transform))
                {
                    // A memberwise copy: every field, private ones included, keeps its value and
                    // references stay shared, whereas Unity copies serialized fields and points
                    // references inside the copied hierarchy at the new objects.
                    Component k = (Component)c.Clone();
                    k.gameObject = copy;
                    if (k is MonoBehaviour mb)
                    {
                        mb.awoken = false;
                        mb.started = false;
                    }
                    copy.components.Add(k);
                }
            }
            foreach (Transform child in original.transform.children)
            {
                CopyTree(child.gameObject, copy.transform);
            }
            return copy;
        }

        internal static void Remove(Object obj)
        {
            if (!obj)
            {
                return;
            }
            obj.destroyed = true;
            if (obj is GameObject go)
            {
                objects.Remove(go);
                foreach (Component c in go.components)
                {
                    c.destroyed = true;
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    Remove(child.gameObject);
                }
                if (go.transform.parent != null)
                {
                    go.transform.parent.children.Remove(go.transform);
                }
            }
            else if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
            }
        }
    }
}
