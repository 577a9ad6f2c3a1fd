// Stand-in for Unity, the phone's screen and the Java bridge. Nothing is drawn; clips and Java calls are printed.
using System;
using System.Collections.Generic;
using System.Linq;
using N = System.Numerics;

#pragma warning disable 660, 661, 9113 // == is Unity's: a destroyed object equals null
namespace UnityEngine;

public class Object
{
    public string name;
    internal bool m_Destroyed;
    public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    static bool IsNull(Object o) => ReferenceEquals(o, null) || o.m_Destroyed;
    public static void Destroy(Object obj) => Engine.s_Doomed.Add(obj);

    public static T[] FindObjectsOfType<T>() where T : Object =>
        Engine.s_Scene.Where(go => go.activeInHierarchy).SelectMany(go => go.m_Components.OfType<T>()).ToArray();

    public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();
    public static GameObject Instantiate(GameObject original) => Instantiate(original, null);

    // Copies the object and its components, not its children.
    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        GameObject copy = (GameObject)original.MemberwiseClone();
        copy.name += "(Clone)";
        copy.m_Components = original.m_Components.ConvertAll(c => (Component)c.MemberwiseClone());
        copy.m_Components.ForEach(c => c.gameObject = copy);
        copy.transform = copy.GetComponent<Transform>();
        copy.transform.parent = parent;
        Engine.Add(copy);
        return copy;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
    {
        GameObject copy = Instantiate(original, parent);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
}

public class GameObject : Object
{
    internal List<Component> m_Components = new();
    internal bool m_InScene;
    public Transform transform;
    public bool activeSelf = true;
    public bool activeInHierarchy => m_InScene && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public GameObject(string name) { this.name = name; transform = AddComponent<Transform>(); Engine.Add(this); }
    public T GetComponent<T>() => m_Components.OfType<T>().FirstOrDefault();
    /// <summary>
    /// Only the flag changes: no Awake, OnEnable or OnDisable runs, whereas Unity calls them when
    /// an object is activated or deactivated.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T { gameObject = this };
        m_Components.Add(component);
        Engine.Awake(component);
        return component;
    }

    public void SendMessage(string methodName, object value) { foreach (Component c in m_Components.ToArray()) Engine.Call(c, methodName, value); }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
}

public class MonoBehaviour : Component
{
    internal bool m_Started;
    public void StartCoroutine(System.Collections.IEnumerator routine) => Engine.StartCoroutine(this, routine);
}

public class Transform : Component
{
    public Transform parent { get; internal set; }
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;
    public void Translate(float x, float y, float z) => position = position + rotation * new Vector3(x, y, z);

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.rotation * localPosition + parent.position;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }
}

public struct Vector3(float x, float y, float z)
{
    public float x = x, y = y, z = z;
    public static Vector3 zero => new Vector3();
    public static Vector3 operator +(Vector3 a, Vector3 b) => (N.Vector3)a + (N.Vector3)b;
    public static Vector3 operator -(Vector3 a, Vector3 b) => (N.Vector3)a - (N.Vector3)b;
    public static implicit operator N.Vector3(Vector3 v) => new N.Vector3(v.x, v.y, v.z);
    public static implicit operator Vector3(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    N.Quaternion q;
    Quaternion(N.Quaternion q) { this.q = q; }
    public static Quaternion identity => new Quaternion(N.Quaternion.Identity);
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => new Quaternion(N.Quaternion.Slerp(a.q, b.q, Math.Clamp(t, 0f, 1f)));
    public static Quaternion Inverse(Quaternion rotation) => new Quaternion(N.Quaternion.Inverse(rotation.q));
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);
    public static Vector3 operator *(Quaternion rotation, Vector3 point) => N.Vector3.Transform(point, rotation.q);

    public static Quaternion LookRotation(Vector3 forward) => new Quaternion(N.Quaternion.CreateFromYawPitchRoll(
        MathF.Atan2(forward.x, forward.z), -MathF.Atan2(forward.y, MathF.Sqrt(forward.x * forward.x + forward.z * forward.z)), 0f));
}

public struct Pose(Vector3 position, Quaternion rotation) { public Vector3 position = position; public Quaternion rotation = rotation; }

/// <summary>
/// The arguments are dropped, unlike Unity's Rect, which keeps its position and size.
/// </summary>
public struct Rect { public Rect(float x, float y, float width, float height) { } }
public static class Time { public static float time, deltaTime; public static int frameCount; }
public static class Debug { public static void Log(object message) => Console.WriteLine(message); }
public class WaitForSeconds(float seconds) { internal float m_Seconds = seconds; }
public class WaitForEndOfFrame { }

public static class Screen { public static int width = 360, height = 640; }
public enum TouchPhase { Began }
public struct Touch { public TouchPhase phase; public Vector3 position; }

public static class Input
{
    public static readonly List<Touch> touches = new();
    public static readonly Dictionary<string, float> axes = new();
    public static int touchCount => touches.Count;
    public static Touch GetTouch(int index) => touches[index];
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public class Camera : Component
{
    // A 60 degree vertical field of view.
    public Ray ScreenPointToRay(Vector3 position)
    {
        float scale = 0.57735f / (Screen.height / 2f);
        // The ray starts at the camera's position, where Unity's starts on the near clip plane.
        return new Ray(transform.position, transform.rotation * new Vector3((position.x - Screen.width / 2f) * scale, (position.y - Screen.height / 2f) * scale, 1f));
    }
}

public struct Ray(Vector3 origin, Vector3 direction) { public Vector3 origin = origin, direction = N.Vector3.Normalize(direction); }

public struct RaycastHit { }

// A sphere around its object.
public class Collider : Component { public float radius = 0.5f; }

public static class Physics
{
    // As in Unity, a ray that starts inside a collider does not hit it.
    public static bool Raycast(Ray ray, out RaycastHit hit)
    {
        // The hit stays empty and the first collider in scene order that meets the ray wins, while
        // Unity fills the hit with the nearest one.
        hit = default;
        foreach (Collider collider in Object.FindObjectsOfType<Collider>())
        {
            N.Vector3 toCentre = collider.transform.position - ray.origin;
            float along = N.Vector3.Dot(toCentre, ray.direction), squared = collider.radius * collider.radius;
            if (toCentre.LengthSquared() > squared && along > 0f && toCentre.LengthSquared() - along * along <= squared) return true;
        }
        return false;
    }
}

public class Material : Object
{
    readonly Dictionary<string, int> m_Ints = new();
    public int GetInt(string propertyName) => m_Ints.GetValueOrDefault(propertyName);
    public void SetInt(string propertyName, int value) => m_Ints[propertyName] = value;
}

public enum TextureFormat { RGB24 }

public class Texture2D(int width, int height, TextureFormat format, bool mipChain) : Object
{
    /// <summary>
    /// ReadPixels and Apply do nothing, so GetRawTextureData gives width × height × 3 zero bytes,
    /// not the screen's pixels.
    /// </summary>
    public void ReadPixels(Rect source, int destX, int destY) { }
    public void Apply() { }
    public byte[] GetRawTextureData() => new byte[width * height * 3];
}

public class Sprite : Object { }

public class AudioClip : Object
{
    public float length { get; private set; }
    /// <summary>
    /// Channels and stream are ignored and no samples are kept; only the name and length are set.
    /// </summary>
    public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
        new AudioClip { name = name, length = (float)lengthSamples / frequency };
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool loop;
    /// <summary>
    /// Play only prints the clip's name; nothing sounds and there is no playing state.
    /// </summary>
    public void Play() => Console.WriteLine("Audio: playing " + clip.name + (loop ? " (loop)" : ""));
}

public delegate void AndroidJavaRunnable();

public class AndroidJavaObject(string className)
{
    public override string ToString() => className;
    public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
    public T CallStatic<T>(string methodName, params object[] args) { Call(methodName, args); return GetStatic<T>(methodName + "()"); }

    public void Call(string methodName, params object[] args)
    {
        Console.WriteLine("Java: " + className + "." + methodName + "(" + string.Join(", ", args) + ")");
        // Runnables run at once on the calling thread, where Android's runOnUiThread runs them on
        // the UI thread.
        foreach (AndroidJavaRunnable run in args.OfType<AndroidJavaRunnable>()) run();
    }
}

public class AndroidJavaClass(string className) : AndroidJavaObject(className) { }
