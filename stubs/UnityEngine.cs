// Stand-in for the Unity engine: objects, frames, input, scenes; nothing drawn, no physics but a floor at y = 0.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
public class SerializeField : Attribute {}
public class RequireComponent : Attribute { public RequireComponent(Type type) {} }
public enum KeyCode { Return }

public class Object {
    internal static readonly List<GameObject> live = new(), pending = new();
    /// <summary>
    /// Only GameObjects can be destroyed here; passing a component throws InvalidCastException,
    /// while Unity removes just that component.
    /// </summary>
    public static void Destroy(Object obj) => pending.Add((GameObject)obj);
    public static void DontDestroyOnLoad(Object obj) => ((GameObject)obj).kept = true;
    public static GameObject Instantiate(GameObject original, Transform parent) => Instantiate(original, default, default, parent);
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null) {
        var copy = new GameObject();
        copy.transform.position = position; copy.transform.rotation = rotation; copy.transform.SetParent(parent);
        // Copies only the original's own components, shallowly, and none of its children, unlike
        // Unity, which clones the whole hierarchy.
        foreach (var c in original.components.Where(c => c is not Transform)) copy.Add((Component)c.MemberwiseClone()).started = false;
        return copy;
    }
    /// <summary>
    /// Checks only each object's own activeSelf, not its parents', unlike Unity, which skips
    /// objects inactive in the hierarchy.
    /// </summary>
    public static T[] FindObjectsOfType<T>() => live.Where(g => g.activeSelf).SelectMany(g => g.GetComponents<T>()).ToArray();
    internal static void Call(Component c, string method) => c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
    internal static void Kill(GameObject obj) {
        if (!live.Remove(obj)) return;
        foreach (var c in obj.components) Call(c, "OnDisable");
        obj.transform.SetParent(null);
        foreach (var child in obj.transform.children.ToArray()) Kill(child.gameObject);
    }
}

public class GameObject : Object {
    internal readonly List<Component> components = new();
    internal bool kept;
    public string tag;
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;
    public GameObject() { transform = Add(new Transform()); live.Add(this); }
    internal T Add<T>(T c) where T : Component { c.gameObject = this; components.Add(c); Call(c, "Awake"); Call(c, "OnEnable"); return c; }
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component, new() => Add(new T());
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public static GameObject FindGameObjectWithTag(string tag) => live.Find(g => g.tag == tag);
}

public class Component : Object {
    internal bool started;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}
public class MonoBehaviour : Component {}

public class Transform : Component {
    internal readonly List<Transform> children = new();
    public Vector3 position;
    public Quaternion rotation;
    public Vector3 eulerAngles => rotation.eulerAngles;
    public Vector3 forward => rotation * Vector3.forward;
    public Transform parent { get; private set; }
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];
    public void SetParent(Transform p) { parent?.children.Remove(this); parent = p; p?.children.Add(this); }
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
    public static Vector3 forward => new(0, 0, 1);
    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;
    public static Vector3 operator *(Vector3 v, float f) => new(v.x * f, v.y * f, v.z * f);
    public static Vector3 ClampMagnitude(Vector3 v, float max) => v.magnitude > max ? v.normalized * max : v;
    public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
}

public struct Quaternion {
    float yaw;
    public static Quaternion Euler(float x, float y, float z) => new() { yaw = y };
    public Vector3 eulerAngles => new(0, (yaw % 360 + 360) % 360, 0);
    public static Vector3 operator *(Quaternion q, Vector3 v) {
        float radians = q.yaw / Mathf.Rad2Deg, cos = MathF.Cos(radians), sin = MathF.Sin(radians);
        return new(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public static class Mathf {
    public const float Rad2Deg = 180 / MathF.PI;
    public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime) {
        float offset = 180 - ((target - current) % 360 + 540) % 360, omega = 2 / smoothTime;
        float push = (currentVelocity + omega * offset) * Time.deltaTime, decay = MathF.Exp(-omega * Time.deltaTime);
        currentVelocity = (currentVelocity - omega * push) * decay;
        return current - offset + (offset + push) * decay;
    }
}

/// <summary>
/// A fixed step for every frame, unlike Unity, where deltaTime varies from frame to frame.
/// </summary>
public static class Time { public const float deltaTime = 0.02f, fixedDeltaTime = 0.02f; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

public static class Input {
    public static readonly HashSet<object> Pressed = new();
    public static readonly Dictionary<string, float> Axes = new();
    public static bool GetKeyDown(KeyCode key) => Pressed.Contains(key);
    public static bool GetMouseButtonDown(int button) => Pressed.Contains(button);
    public static float GetAxisRaw(string axis) => Axes.GetValueOrDefault(axis);
}

public struct Color32 { public byte r, g, b, a; }

public class CharacterController : Component {
    public bool isGrounded;
    public void Move(Vector3 motion) {
        var p = transform.position;
        isGrounded = p.y + motion.y <= 0;
        transform.position = new(p.x + motion.x, Math.Max(p.y + motion.y, 0), p.z + motion.z);
    }
}
public class Rigidbody : Component { public Vector3 velocity; }

public class Application : Object {
    public static void Frame() {
        foreach (var b in FindObjectsOfType<MonoBehaviour>().Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
        // One FixedUpdate and one Update per frame and no LateUpdate; Unity may run zero or
        // several fixed steps in a frame.
        foreach (var phase in new[] { "FixedUpdate", "Update" }) foreach (var b in FindObjectsOfType<MonoBehaviour>()) Call(b, phase);
        Flush();
        Input.Pressed.Clear();
    }
    public static void Quit() {
        foreach (var c in live.SelectMany(g => g.components).ToArray()) Call(c, "OnApplicationQuit");
        pending.AddRange(live);
        Flush();
    }
    static void Flush() { foreach (var g in pending.ToArray()) Kill(g); pending.Clear(); }
}
}

namespace UnityEngine.SceneManagement {
public enum LoadSceneMode { Single, Additive }
public static class SceneManager {
    public static Action<string> sceneLoaded;
    public static void LoadScene(string sceneName, LoadSceneMode mode) {
        // Unloads and calls sceneLoaded at once, unlike Unity, where LoadScene completes in the
        // next frame.
        if (mode == LoadSceneMode.Single) foreach (var g in Object.live.Where(g => g.transform.parent == null && !g.kept).ToArray()) Object.Kill(g);
        sceneLoaded?.Invoke(sceneName);
    }
}
}

namespace UnityEngine.UI { public class Scrollbar : MonoBehaviour {} }

namespace UnityEngine.EventSystems {
public class EventSystem : MonoBehaviour {
    public static EventSystem current;
    public GameObject currentSelectedGameObject;
    void OnEnable() => current = this;
    public void SetSelectedGameObject(GameObject selected) => currentSelectedGameObject = selected;
}
}
