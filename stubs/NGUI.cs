// Stand-in for the NGUI user-interface library: only the members this project calls; nothing is drawn and tweens jump to their end value (no frame loop).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public float alpha = 1f;
    public int height;
}

public class UILabel : UIWidget
{
    public string text;
}

public class UISprite : UIWidget
{
    public string spriteName;

    // There is no atlas here to take the sprite's size from: only snaps the position to whole pixels.
    public void MakePixelPerfect()
    {
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
    }
}

public class UIButton : MonoBehaviour
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    /// <summary>
    /// A plain flag in this stub; in NGUI, setting isEnabled also switches the button's collider
    /// and its visual state.
    /// </summary>
    public bool isEnabled = true;

    public void OnClick()
    {
        if (isEnabled) EventDelegate.Execute(onClick);
    }
}

public class UITable : MonoBehaviour
{
    /// <summary>
    /// Stacks the active children in one column, 100 units apart going down. NGUI's UITable instead
    /// places children by their bounds, its columns and its padding.
    /// </summary>
    public void Reposition()
    {
        int row = 0;
        for (int i = 0; i < transform.childCount; i++) {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf) child.localPosition = new Vector3(0, -100 * row++, 0);
        }
    }
}

public class UIProgressBar : MonoBehaviour
{
    public List<EventDelegate> onChange = new List<EventDelegate>();
    float current;

    // As NGUI, the bar reports its value once when it starts.
    void Start() => EventDelegate.Execute(onChange);

    public float value {
        get => current;
        set {
            float v = Mathf.Clamp01(value);
            if (v == current) return;
            current = v;
            EventDelegate.Execute(onChange);
        }
    }
}

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseOut }

    public Method method;
    public float delay;

    protected static T Prepare<T>(GameObject go) where T : UITweener => go.GetComponent<T>() ?? go.AddComponent<T>();
}

public class TweenPosition : UITweener
{
    public Vector3 from;

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition tween = Prepare<TweenPosition>(go);
        tween.from = go.transform.localPosition;
        go.transform.localPosition = pos;
        return tween;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f;

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tween = Prepare<TweenAlpha>(go);
        UIWidget widget = go.GetComponent<UIWidget>();
        tween.from = widget != null ? widget.alpha : 1f;
        if (widget != null) widget.alpha = alpha;
        return tween;
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    public static UIEventListener Get(GameObject go) => go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();

    public void OnClick() => onClick?.Invoke(gameObject);
}

public class EventDelegate
{
    public delegate void Callback();

    readonly Callback callback;

    public EventDelegate(Callback call) { callback = call; }

    public void Execute() => callback?.Invoke();

    public static EventDelegate Set(List<EventDelegate> list, Callback call)
    {
        list.Clear();
        EventDelegate d = new EventDelegate(call);
        list.Add(d);
        return d;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (EventDelegate d in list.ToArray()) d.Execute();
    }
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) => go.SetActive(state);
    public static void SetActiveSelf(GameObject go, bool state) => go.SetActive(state);

    /// <summary>
    /// Only reparents the copy. NGUI's AddChild also resets the copy's local position, rotation and
    /// scale and gives it the parent's layer.
    /// </summary>
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.transform.parent = parent.transform;
        return go;
    }

    // Marks an object changed for the editor; there is no editor here, so there is nothing to do.
    public static void SetDirty(Object obj) { }
}

// Reads the text asset "Localization": CSV, a KEY column then one column per language.
public static class Localization
{
    static string[] header;
    static Dictionary<string, List<string>> rows;

    /// <summary>
    /// Fixed and read-only in this stub; in NGUI the language can be set and is remembered in
    /// PlayerPrefs.
    /// </summary>
    public static string language { get; } = "English";

    public static bool Exists(string key) => Table().ContainsKey(key);

    public static string Get(string key)
    {
        Dictionary<string, List<string>> table = Table();
        int column = System.Array.IndexOf(header, language);
        return column > 0 && table.TryGetValue(key, out List<string> row) && column < row.Count ? row[column] : key;
    }

    static Dictionary<string, List<string>> Table()
    {
        if (rows != null) return rows;
        rows = new Dictionary<string, List<string>>();
        header = new string[0];
        TextAsset asset = Resources.Load<TextAsset>("Localization");
        if (asset == null) {
            Debug.LogError("Localization: no text asset \"Localization\"");
            return rows;
        }
        List<List<string>> lines = ParseCsv(asset.text);
        if (lines.Count > 0) header = lines[0].ToArray();
        for (int i = 1; i < lines.Count; i++) {
            if (lines[i][0] != "") rows[lines[i][0]] = lines[i].ConvertAll(s => s.Replace("\\n", "\n"));
        }
        return rows;
    }

    static List<List<string>> ParseCsv(string text)
    {
        var lines = new List<List<string>>();
        var line = new List<string>();
        var field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++) {
            char c = text[i];
            if (quoted) {
                if (c != '"') field.Append(c);
                else if (i + 1 < text.Length && text[i + 1] == '"') field.Append(text[++i]);
                else quoted = false;
            } else if (c == '"') {
                quoted = true;
            } else if (c == ',' || c == '\n' || c == '\r') {
                line.Add(field.ToString());
                field.Clear();
                if (c == ',') continue;
                if (c == '\r' && i + 1 < text.Length && text[i + 1] == '\n') i++;
                lines.Add(line);
                line = new List<string>();
            } else {
                field.Append(c);
            }
        }
        if (field.Length > 0 || line.Count > 0) {
            line.Add(field.ToString());
            lines.Add(line);
        }
        return lines;
    }
}
