// Stand-in for the Unity engine's UnityEngine API: only the members this project calls, with Unity's behaviour where it matters (no rendering, no frame loop).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    // Copies the whole GameObject tree; references inside the tree are pointed at the copies.
    public static T Instantiate<T>(T original) where T : Object
    {
        // Only a GameObject, or a Component attached to one, can be copied here; any other Object
        // throws ArgumentException. Unity's Instantiate also copies other Objects, such as
        // ScriptableObjects.
        GameObject source = original as GameObject ?? (original as Component)?.gameObject
            ?? throw new ArgumentException("Instantiate needs a GameObject or an attached Component");
        var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
        GameObject copy = source.CloneTree(map);
        foreach (Component c in map.Values.OfType<Component>().ToList()) {
            for (Type t = c.GetType(); t != null; t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object v = f.GetValue(c);
                    if (v is Object) {
                        f.SetValue(c, Repoint(v, map));
                    }
                }
            }
        }
        copy.transform.parentRef = null;
        copy.name = source.name + "(Clone)";
        copy.Wake();
        return original is GameObject ? (T)(Object)copy : (T)map[original];
    }

    internal Object Clone() => (Object)MemberwiseClone();

    static object Repoint(object v, Dictionary<Object, Object> map) =>
        v is Object o && map.TryGetValue(o, out Object copy) ? copy : v;
}

public class Component : Object
{
    internal GameObject owner;
    internal bool awoken, started;

    public GameObject gameObject => owner;
    public Transform transform => owner?.transform;
    /// <summary>
    /// Only the getter is overridden, so setting name on a component writes the component's own
    /// inherited property while reads still return the owner's name. In Unity, setting a
    /// component's name renames its GameObject.
    /// </summary>
    public override string name { get => owner?.name; }
    public T GetComponent<T>() => owner.GetComponent<T>();
    public T[] GetComponentsInChildren<T>(bool includeInactive = false) => owner.GetComponentsInChildren<T>(includeInactive);

    // Calls the parameterless method of that name (any visibility, most-derived); false when there is none.
    internal bool Call(string methodName)
    {
        for (Type t = GetType(); t != null; t = t.BaseType) {
            MethodInfo m = t.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            if (m != null) {
                m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
                return true;
            }
        }
        return false;
    }
}

public class Behaviour : Component { }

public class MonoBehaviour : Behaviour { }

public sealed class GameObject : Object
{
    List<Component> components = new List<Component>();
    bool active = true;

    public Transform transform { get; private set; }

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { owner = this };
        components.Add(transform);
    }

    public bool activeSelf => active;
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public void SetActive(bool value)
    {
        active = value;
        Wake();
    }

    public T AddComponent<T>() where T : Component
    {
        var c = (T)Activator.CreateInstance(typeof(T), true);
        c.owner = this;
        components.Add(c);
        Wake();
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T[] GetComponentsInChildren<T>(bool includeInactive = false)
    {
        var found = new List<Component>();
        Collect(found, includeInactive);
        return found.OfType<T>().ToArray();
    }

    public void SendMessage(string methodName)
    {
        if (!activeInHierarchy) return;
        bool received = false;
        foreach (Component c in components.ToArray()) received |= c.Call(methodName);
        if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
    }

    void Collect(List<Component> found, bool includeInactive)
    {
        if (!includeInactive && !activeInHierarchy) return;
        found.AddRange(components);
        foreach (Transform child in transform.children.ToArray()) child.gameObject.Collect(found, includeInactive);
    }

    // Runs Awake, then Start, once per component, for every component of the tree that is now active in hierarchy.
    internal void Wake()
    {
        if (!activeInHierarchy) return;
        var tree = new List<Component>();
        Collect(tree, false);
        foreach (Component c in tree) {
            if (!c.awoken && c.owner.activeInHierarchy) {
                c.awoken = true;
                c.Call("Awake");
            }
        }
        foreach (Component c in tree) {
            if (c.awoken && !c.started && c.owner.activeInHierarchy) {
                c.started = true;
                c.Call("Start");
            }
        }
    }

    internal GameObject CloneTree(Dictionary<Object, Object> map)
    {
        var copy = (GameObject)Clone();
        map[this] = copy;
        copy.components = new List<Component>();
        foreach (Component c in components) {
            var k = (Component)c.Clone();
            k.owner = copy;
            k.awoken = k.started = false;
            map[c] = k;
            copy.components.Add(k);
        }
        copy.transform = (Transform)map[transform];
        copy.transform.children = transform.children.Select(child => child.gameObject.CloneTree(map).transform).ToList();
        return copy;
    }
}

public class Transform : Component
{
    internal Transform parentRef;
    internal List<Transform> children = new List<Transform>();

    public Vector3 localPosition { get; set; }
    public Vector3 localScale { get; set; } = Vector3.one;
    public int childCount => children.Count;
    public Transform GetChild(int index) => children[index];

    public Transform parent {
        get => parentRef;
        set {
            if (value == parentRef) return;
            parentRef?.children.Remove(this);
            parentRef = value;
            value?.children.Add(this);
            gameObject.Wake();
        }
    }
}

public struct Vector2
{
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 one => new Vector2(1, 1);
    public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
    {
        t = Mathf.Clamp01(t);
        return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }
    public static Vector2 operator *(Vector2 v, float d) => new Vector2(v.x * d, v.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 one => new Vector3(1, 1, 1);
}

public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);

    // Degrees; rotates about z, then x, then y, as Unity does.
    public static Quaternion Euler(float x, float y, float z)
    {
        double h = Math.PI / 360;
        double sx = Math.Sin(x * h), cx = Math.Cos(x * h), sy = Math.Sin(y * h), cy = Math.Cos(y * h), sz = Math.Sin(z * h), cz = Math.Cos(z * h);
        return new Quaternion((float)(cy * sx * cz + cx * sy * sz), (float)(cx * sy * cz - cy * sx * sz),
            (float)(cx * cy * sz - sx * sy * cz), (float)(cx * cy * cz + sx * sy * sz));
    }
}

public static class Mathf
{
    public static float Abs(float f) => Math.Abs(f);
    public static int Max(int a, int b) => Math.Max(a, b);
    public static int Min(int a, int b) => Math.Min(a, b);
    public static float Clamp(float v, float min, float max) => v < min ? min : v > max ? max : v;
    public static float Clamp01(float v) => Clamp(v, 0f, 1f);
    public static int RoundToInt(float f) => (int)Math.Round(f);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    /// <summary>
    /// The context is ignored here; in Unity it ties the message to that object in the editor
    /// console.
    /// </summary>
    public static void Log(object message, Object context) => Console.WriteLine(message);
    public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);
    public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
}

public static class Application
{
    /// <summary>
    /// Fixed values here, whatever the host; Unity reports whether it is actually playing and in
    /// the editor.
    /// </summary>
    public static bool isPlaying => true;
    public static bool isEditor => false;
}

public static class Screen
{
    /// <summary>
    /// A fixed 1280 by 720 here, whereas Unity reports the current screen or window size.
    /// </summary>
    public static int width => 1280;
    public static int height => 720;
}

public static class SystemInfo
{
    static string id;

    public static string deviceUniqueIdentifier => id ??= Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(
        Environment.MachineName + (File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : "")))).ToLowerInvariant();
}

// Ints and strings, kept as a JSON object in PlayerPrefs.json beside the program.
public static class PlayerPrefs
{
    static readonly string file = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
    static Dictionary<string, object> prefs;

    static Dictionary<string, object> Prefs {
        get {
            if (prefs != null) return prefs;
            prefs = new Dictionary<string, object>();
            if (File.Exists(file)) {
                foreach (var kv in JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(file))) {
                    prefs[kv.Key] = kv.Value.ValueKind == JsonValueKind.Number ? kv.Value.GetInt32() : kv.Value.GetString();
                }
            }
            return prefs;
        }
    }

    public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static bool HasKey(string key) => Prefs.ContainsKey(key);
    /// <summary>
    /// Each setter and DeleteKey writes the file at once here, whereas Unity keeps changes in
    /// memory until Save is called or the application quits. Only ints and strings are kept.
    /// </summary>
    public static void SetString(string key, string value) { Prefs[key] = value; Save(); }
    public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }
    public static void DeleteKey(string key) { Prefs.Remove(key); Save(); }
    public static void Save() => File.WriteAllText(file, JsonSerializer.Serialize(Prefs));

    public static void DeleteAll()
    {
        prefs = new Dictionary<string, object>();
        File.Delete(file);
    }
}

public class TextAsset : Object
{
    public TextAsset(string text) { this.text = text; }
    public string text { get; }
}

public static class Resources
{
    // Only text assets exist here: Resources/<path>.<any extension> in the output folder.
    public static T Load<T>(string path) where T : Object
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
        string name = Path.GetFileName(path);
        string file = Directory.Exists(dir) ? Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name) : null;
        // Only TextAsset is ever returned: for any other T the as-cast gives null even when a file
        // matches, whereas Unity loads assets of other types too.
        return file == null ? null : new TextAsset(File.ReadAllText(file)) { name = name } as T;
    }
}

[AttributeUsage(AttributeTargets.Field)]
public class HideInInspector : Attribute { }

[AttributeUsage(AttributeTargets.Field)]
public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}
