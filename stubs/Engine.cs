// Stand-in for Unity's player loop: it runs the scripts frame by frame, makes prefabs and empties the scene.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    class Routine { public MonoBehaviour Owner; public IEnumerator Body; public float At; public int Frame; }

    internal static readonly List<GameObject> s_Scene = new();
    internal static readonly List<Object> s_Doomed = new();
    static readonly List<Routine> s_Routines = new();

    public static GameObject Prefab(string name) { GameObject prefab = new GameObject(name); Remove(prefab); return prefab; }

    public static void Clear() { s_Scene.Clear(); s_Doomed.Clear(); s_Routines.Clear(); Input.axes.Clear(); }

    public static void Tap(float x, float y)
    {
        Input.touches.Add(new Touch { phase = TouchPhase.Began, position = new Vector3(x, y, 0f) });
        Frame();
        Input.touches.Clear();
    }

    public static void Frame(float deltaTime = 0.02f)
    {
        Time.frameCount++;
        Time.time += Time.deltaTime = deltaTime;
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour b in behaviours)
            if (!b.m_Started && b.gameObject.activeInHierarchy) { b.m_Started = true; Call(b, "Start"); }
        foreach (MonoBehaviour b in behaviours)
            if (b.gameObject.activeInHierarchy) Call(b, "Update");
        Resume(false);
        Resume(true);
        Object[] doomed = s_Doomed.ToArray();
        s_Doomed.Clear();
        foreach (Object obj in doomed)
        {
            obj.m_Destroyed = true;
            // Only a destroyed GameObject leaves the scene; a destroyed component stays in its
            // object's list and can still be found and updated, whereas Unity removes it.
            if (obj is GameObject go) Remove(go);
        }
    }

    internal static void Add(GameObject go)
    {
        go.m_InScene = true;
        s_Scene.Add(go);
        foreach (Component c in go.m_Components.ToArray()) Awake(c);
    }
    static void Remove(GameObject go) { go.m_InScene = false; s_Scene.Remove(go); }

    // When the component joins an active object of the scene.
    internal static void Awake(Component c) { if (c.gameObject.activeInHierarchy) Call(c, "Awake"); }

    internal static void Call(Component c, string methodName, params object[] args) =>
        c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
    {
        Routine r = new Routine { Owner = owner, Body = body };
        if (Advance(r)) s_Routines.Add(r);
    }

    static bool Advance(Routine r)
    {
        if (!r.Body.MoveNext()) return false;
        // Any other yielded value waits one frame here, including a nested IEnumerator, which
        // Unity would run to its end first.
        r.At = Time.time + (r.Body.Current is WaitForSeconds wait ? wait.m_Seconds : 0f);
        r.Frame = Time.frameCount;
        return true;
    }

    static void Resume(bool endOfFrame)
    {
        foreach (Routine r in s_Routines.ToArray())
        {
            bool due = r.Body.Current is WaitForEndOfFrame ? endOfFrame : !endOfFrame && r.Frame < Time.frameCount && Time.time >= r.At;
            if (r.Owner == null || !r.Owner.gameObject.activeInHierarchy || due && !Advance(r)) s_Routines.Remove(r);
        }
    }
}
