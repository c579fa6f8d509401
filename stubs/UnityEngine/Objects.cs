// Stand-in for the Unity engine (4.x API), not Unity's own code: objects, components and the members that the
// game's scripts, the plug-in stand-ins and play/ call. It draws nothing, plays no sound and has no physics engine.
// The frame loop and the host's side are in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) => o != null && !o.destroyed;

        public static Object Instantiate(Object original)
        {
            var g = (GameObject)original;
            return Engine.Copy(g, g.transform.position, g.transform.localRotation);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) => Engine.Copy((GameObject)original, position, rotation);

        public static void Destroy(Object o) => Engine.Destroy(o);

        public static void DontDestroyOnLoad(Object o)
        {
            var t = (o as GameObject ?? ((Component)o).gameObject).transform;
            while (t.parent != null) t = t.parent;
            Engine.kept.Add(t.gameObject);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = Engine.Live().SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
            var result = Array.CreateInstance(type, found.Length);
            Array.Copy(found, result, found.Length);
            return (Object[])result;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = Attach(new Transform());
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy)
                foreach (var b in Engine.Tree(this).Where(g => g.active).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.enabled).ToList())
                    Engine.Send(b, value ? "OnEnable" : "OnDisable");
        }

        T Attach<T>(T c) where T : Component
        {
            c.gameObject = this;
            components.Add(c);
            if (!Engine.building) Engine.Wake(new List<Component> { c });
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => Attach(new T());
        public Component AddComponent(string className) => Attach((Component)Activator.CreateInstance(Engine.TypeNamed(className)));
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));

        public T[] GetComponentsInChildren<T>() where T : Component =>
            Engine.Tree(this).Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();

        public void BroadcastMessage(string methodName, SendMessageOptions options) => BroadcastMessage(methodName, null, options);

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            foreach (var b in GetComponentsInChildren<MonoBehaviour>()) Engine.Send(b, methodName, parameter);
        }

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Live().FirstOrDefault(g => g.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        internal bool awoken, started;

        public Transform transform => gameObject.transform;
        public Renderer renderer => gameObject.renderer;
        public AudioSource audio => gameObject.audio;
        public Camera camera => gameObject.GetComponent<Camera>();
        public string tag => gameObject.tag;

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            for (var t = transform; t != null; t = t.parent)
                foreach (var b in t.gameObject.components.OfType<MonoBehaviour>().ToList()) Engine.Send(b, methodName);
        }

        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            Engine.calls.Add(new Engine.Call { owner = this, method = methodName, due = Engine.clock + time, rate = repeatRate });

        public void CancelInvoke(string methodName) => Engine.calls.RemoveAll(c => c.owner == this && c.method == methodName);

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null);

        public void StartCoroutine(string methodName) =>
            Engine.Start(this, (IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null), methodName);

        public void StopCoroutine(string methodName)
        {
            foreach (var r in Engine.routines.Where(r => r.owner == this && r.name == methodName).ToList())
            {
                r.stopped = true;
                Engine.routines.Remove(r);
            }
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion localRotation = Quaternion.identity;
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // Turns about the object's own axes, in degrees: z, then x, then y.
        public void Rotate(float xAngle, float yAngle, float zAngle) =>
            localRotation = localRotation * Quaternion.Axis(yAngle, 0, 1, 0) * Quaternion.Axis(xAngle, 1, 0, 0) * Quaternion.Axis(zAngle, 0, 0, 1);
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }

    public class Material
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public void SetTexture(string propertyName, Texture texture)
        {
            if (propertyName == "_MainTex") mainTexture = texture;
        }
    }

    public class Texture : Object { }

    public class Camera : Behaviour
    {
        public Rect rect = new Rect(0, 0, 1, 1);
        public float orthographicSize = 5;

        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        float halfWidth => orthographicSize * Screen.width / Screen.height;

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x / Screen.width * 2 - 1) * halfWidth,
            transform.position.y + (p.y / Screen.height * 2 - 1) * orthographicSize,
            transform.position.z + p.z);

        public Vector3 WorldToScreenPoint(Vector3 p) => new Vector3(
            ((p.x - transform.position.x) / halfWidth + 1) / 2 * Screen.width,
            ((p.y - transform.position.y) / orthographicSize + 1) / 2 * Screen.height,
            p.z - transform.position.z);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1;
        public bool mute;
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class GUIText : Behaviour
    {
        public string text;
    }

    public class TextMesh : Component
    {
        public string text;
    }

    // Its box, the size around the position in x and y, is what the trigger check uses.
    public class Collider : Component
    {
        public Vector3 size = new Vector3(1, 1, 1);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public enum SendMessageOptions { DontRequireReceiver }

    public enum RuntimePlatform { OSXEditor, IPhonePlayer }

    public class ExecuteInEditMode : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}
