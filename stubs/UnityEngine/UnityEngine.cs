// Stand-in for the Unity engine, which can't be had here: what the game's scripts and a host call. No physics,
// rendering or real audio: the host says what touches what, and a sound is a line on the console.
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;
    internal bool destroyed;

    public static implicit operator bool(Object o) => o is { destroyed: false };

    /// <summary>
    /// Unity waits until after the current Update loop to destroy; this stub removes and marks the
    /// object at once.
    /// </summary>
    public static void Destroy(Object obj)
    {
        if (obj is GameObject g) GameObject.all.Remove(g);
        else if (obj is Component c) c.gameObject.components.Remove(c);
        obj?.destroyed = true;
    }

    public static GameObject Instantiate(GameObject original)
    {
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
        copy.components.Clear();
        foreach (var c in original.components) copy.components.Add(c.CopyTo(copy));
        return copy;
    }

    /// <summary>
    /// Unity also keeps the GameObject of a component passed here; this stub ignores anything but a
    /// GameObject.
    /// </summary>
    public static void DontDestroyOnLoad(Object target)
    {
        if (target is GameObject g) g.kept = true;
    }
}

public class GameObject : Object
{
    // The live objects: the active scene's and the kept ones.
    public static readonly List<GameObject> all = [];
    internal readonly List<Component> components = [];
    internal bool kept;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        foreach (var type in components.Prepend(typeof(Transform))) AddComponent(type);
        all.Add(this);
    }

    public static GameObject Find(string name) => all.Find(g => g.activeSelf && g.name == name);
    public bool CompareTag(string tag) => this.tag == tag;
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        var c = (Component)Activator.CreateInstance(componentType);
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    // Calls the method on each component that has it, private ones too, as the engine does.
    public void SendMessage(string methodName, object value = null)
    {
        // Unity logs an error when no component has the method; this stub then does nothing.
        foreach (var c in components.ToArray())
        {
            var m = c.GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : [value], null);
        }
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public bool CompareTag(string tag) => gameObject.CompareTag(tag);

    internal Component CopyTo(GameObject owner)
    {
        var c = (Component)MemberwiseClone();
        c.gameObject = owner;
        return c;
    }
}

public class Transform : Component
{
    public Vector3 position;
    /// <summary>
    /// Starts as all zeros here, while a new Unity Transform has the identity rotation, with w 1.
    /// </summary>
    public Quaternion rotation;
    public Transform parent;
}

public class MonoBehaviour : Component { }

public struct Vector2(float x, float y)
{
    public float x = x, y = y;
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
}

public struct Vector3(float x, float y, float z = 0)
{
    public float x = x, y = y, z = z;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion(float x, float y, float z, float w)
{
    public float x = x, y = y, z = z, w = w;
}

public enum RigidbodyType2D { Dynamic, Static }
public enum ForceMode2D { Impulse }

public class Rigidbody2D : Component
{
    public RigidbodyType2D bodyType;
    public float gravityScale = 1;
    public Vector2 velocity;

    public void AddForce(Vector2 force, ForceMode2D mode) =>
        velocity = new Vector2(velocity.x + force.x, velocity.y + force.y);
}

public class Collider2D : Component
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D { }

// A contact with another object, as the host reports it.
public class Collision2D(GameObject other)
{
    public GameObject gameObject => other;
    public Transform transform => other.transform;
}

public class Animator : Component
{
    readonly Dictionary<string, bool> bools = [];
    readonly Dictionary<string, int> ints = [];
    public void SetBool(string name, bool value) => bools[name] = value;
    public bool GetBool(string name) => bools.GetValueOrDefault(name);
    public void SetInteger(string name, int value) => ints[name] = value;
    public int GetInteger(string name) => ints.GetValueOrDefault(name);
}

// Placeholders for the game's art and sounds.
public class AudioClip : Object { }
public class Sprite : Object { }

public class SpriteRenderer : Component
{
    public Sprite sprite;
}

public class AudioSource : Component
{
    public void PlayOneShot(AudioClip clip) => Console.WriteLine($"{gameObject.name} plays {clip?.name}");
}

public class AudioListener : Component
{
    public static float volume = 1;
}

public enum KeyCode { E, R }

// What the host pressed this frame, by KeyCode or button name, and the axes held.
public static class Input
{
    public static readonly HashSet<string> pressed = [];
    public static readonly Dictionary<string, float> axes = [];
    public static bool GetKeyDown(KeyCode key) => pressed.Contains(key.ToString());
    public static bool GetButtonDown(string buttonName) => pressed.Contains(buttonName);
    /// <summary>
    /// Unity throws for an axis not set up in its input settings; this stub gives 0.
    /// </summary>
    public static float GetAxisRaw(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
}

public static class Time
{
    /// <summary>
    /// Settable here; Unity's Time.deltaTime is read-only.
    /// </summary>
    public static float deltaTime;
}

public static class PlayerPrefs
{
    static readonly Dictionary<string, float> floats = [];
    public static bool HasKey(string key) => floats.ContainsKey(key);
    public static void SetFloat(string key, float value) => floats[key] = value;
    public static float GetFloat(string key) => floats.GetValueOrDefault(key);
}

public static class Application
{
    public static event Action quitting;
    public static void Quit() => quitting?.Invoke();
}

public class SerializeField : Attribute { }
