// Stand-in for the Unity engine's objects and components: only what the scripts call, plus the
// host's AddComponent and read-backs.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        internal virtual bool alive { get { return !destroyed; } }

        public static void Destroy(Object obj) { Engine.destroying.Add(obj); }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Component c in Engine.Components())
                if (type.IsInstanceOfType(c)) return c;
            return null;
        }

        public static implicit operator bool(Object obj) { return obj != null && obj.alive; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public Renderer renderer { get { return GetComponent<Renderer>(); } }

        public T GetComponent<T>() where T : Component
        {
            foreach (Component c in components)
                if (c is T t) return t;
            return null;
        }

        // host: what the scene file would hold
        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            Engine.fresh.Add(c);
            return c;
        }

        public static GameObject Find(string name) { return Engine.objects.Find(o => o.name == name); }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) { return Engine.objects.Find(o => o.tag == tag); }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool alive { get { return !destroyed && (gameObject == null || gameObject.alive); } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) { Debug.Log(message); }

        public void StartCoroutine(string methodName) { Engine.Resume(this, (System.Collections.IEnumerator)Engine.Call(this, methodName)); }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Engine.invokes.Add(new Engine.Repeat { owner = this, method = methodName, next = Engine.time + time, rate = repeatRate });
        }
    }

    /// <summary>
    /// There is no parent or children: position and rotation are world values only, unlike Unity's
    /// hierarchy, so nothing moves along with another object.
    /// </summary>
    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 right { get { return rotation * Vector3.right; } }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
        public void Translate(float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }
    }

    public class Texture : Object { }
    public class AudioClip : Object { }

    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Behaviour
    {
        public Material material = new Material();
    }

    public class Light : Behaviour
    {
        public Texture cookie;
        public float intensity = 1, spotAngle = 30;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class GUITexture : Behaviour
    {
        public Color color;
        public Rect pixelInset;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetInteger(string name, int value) { ints[name] = value; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public int GetInteger(string name) { return ints.GetValueOrDefault(name); }
        public bool GetBool(string name) { return bools.GetValueOrDefault(name); }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        // host: how many times a sound was started
        public int plays;
        public void Play() { isPlaying = true; plays++; }
        public void PlayOneShot(AudioClip clip) { plays++; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (Component c in Engine.Components())
                    if (c is Camera cam && cam.enabled && c.tag == "MainCamera") return cam;
                return null;
            }
        }

        // the ray from the camera through a screen point, 60 degrees of vertical view
        public Ray ScreenPointToRay(Vector3 position)
        {
            // There is no field of view to change here, unlike Unity, whose ScreenPointToRay uses
            // the camera's own fieldOfView.
            float k = (float)Math.Tan(Math.PI / 6) / (Screen.height / 2f);
            Vector3 local = new Vector3((position.x - Screen.width / 2f) * k, (position.y - Screen.height / 2f) * k, 1);
            return new Ray(transform.position, transform.rotation * local);
        }
    }
}
