// The example's typed commands: they stand in for touches, keys and the player walking (see README).
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    /// <summary>Registers the scenes and starts the program in the menu.</summary>
    public static void Start()
    {
        // Reset comes first so registering and loading start from a cleared engine. The menu is
        // loaded by the name that Scenes.Register gives it.
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("menu");
    }

    /// <summary>The error of the last command, or null.</summary>
    public static string LastError;

    /// <summary>Runs one command line; returns false on quit.</summary>
    public static bool Execute(string line)
    {
        // Cleared first so that after each call it describes only that command.
        LastError = null;
        // Everything after a '#' is ignored, and words are split on spaces and tabs with empty
        // entries dropped. For example, "wait  0.5 # pause" gives ["wait", "0.5"]. A blank or
        // comment-only line gives no words and does nothing.
        string[] a = line.Split('#')[0].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return true;
        try
        {
            switch (a[0])
            {
                case "quit": return false;
                // Commands that change the game run one Engine.Frame afterwards. wait instead runs
                // the engine for the given number of seconds.
                case "load": Application.LoadLevel(a[1]); Engine.Frame(); break;
                case "wait": Engine.Run(float.Parse(a[1], Inv)); break;
                case "click":
                    int n = 1;   // an object's name may hold spaces: take the shortest run of words that names one
                    while (n < a.Length - 2 && Find(string.Join(" ", a.Skip(1).Take(n))) == null) n++;
                    // For "click Btn Play LoadLevel 3", a holds five words. Find("Btn") fails, so
                    // n becomes 2 and "Btn Play" is found. The method is a[3] and the argument is
                    // "3". The loop stops at a.Length - 2, so at least the method word is left.
                    // Any words after the method are joined into one argument, which may contain
                    // spaces. With no words after it, arg is null and a parameterless method is
                    // looked for.
                    Click(Get(string.Join(" ", a.Skip(1).Take(n))), a[n + 1], a.Length > n + 2 ? string.Join(" ", a.Skip(n + 2)) : null);
                    Engine.Frame(); break;
                // The key name is case-insensitive: "press space" gives KeyCode.Space.
                case "press": Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Frame(); break;
                // Sets the axis both on Input and on the cross-platform manager so scripts reading
                // either one see it. Unlike the commands above, it runs no frame.
                case "axis": Input.SetAxis(a[1], float.Parse(a[2], Inv)); UnityStandardAssets.CrossPlatformInput.CrossPlatformInputManager.SetAxis(a[1], float.Parse(a[2], Inv)); break;
                case "move": Get(a[1]).transform.position = new Vector3(F(a[2]), F(a[3]), F(a[4])); Engine.Frame(); break;
                case "drag": Drag(Get(a[1]), Get(a[2])); Engine.Frame(); break;
                case "swipe":
                    // Queues a drag from the first point to the second: a moved touch at the start
                    // point, then a moved and an ended touch at the end point. The engine then
                    // runs for 0.08 s.
                    Input.AddTouch(new Touch { position = new Vector2(F(a[1]), F(a[2])), phase = TouchPhase.Moved });
                    Input.AddTouch(new Touch { position = new Vector2(F(a[3]), F(a[4])), phase = TouchPhase.Moved });
                    Input.AddTouch(new Touch { position = new Vector2(F(a[3]), F(a[4])), phase = TouchPhase.Ended });
                    Engine.Run(0.08f); break;
                case "show": Console.WriteLine(Show(Get(a[1]))); break;
                case "screen": Console.WriteLine(Screen()); break;
                // An unknown command only prints a message and leaves LastError null.
                default: Console.WriteLine("unknown command: " + a[0]); break;
            }
        }
        catch (Exception ex)
        {
            if (ex is TargetInvocationException t) Engine.LogException(ex = t.InnerException);   // a clicked method threw: logged as Unity logs it
            else Console.WriteLine("error: " + ex.Message);
            // When a clicked method threw, ex was swapped for its inner exception above, so
            // LastError holds that method's message. A missing word, such as "wait" with no
            // seconds, also ends here as an index error.
            LastError = ex.Message;
        }
        // Every command except quit returns true, errors included, so the input loop keeps
        // reading.
        return true;
    }

    static float F(string s) { return float.Parse(s, Inv); }

    /// <summary>An object by name or path, active ones first, then any in the scene.</summary>
    public static GameObject Get(string name)
    {
        GameObject g = Find(name);
        if (g == null) throw new ArgumentException("no object " + name);
        return g;
    }
    static GameObject Find(string name)
    {
        // GameObject.Find is tried first. After that, the first scene object, active or not, whose
        // name matches exactly, or whose path ends with the given path, is used. "Level1/Number"
        // matches "Canvas/LevelMenu/Level1/Number". Because a leading "/" is added to both sides,
        // "el1/Number" does not match.
        return GameObject.Find(name) ?? Engine.SceneObjectsWithInactive().FirstOrDefault(o => o.name == name || ("/" + Path(o)).EndsWith("/" + name.Trim('/')));
    }

    /// <summary>
    /// Builds the path from the root down, with no leading slash, e.g. "Canvas/MainMenu/BtnPlay".
    /// </summary>
    public static string Path(GameObject g) { return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name; }

    /// <summary>A button press: the public method on a component of the object, its argument parsed to the parameter's type.</summary>
    public static void Click(GameObject g, string method, string arg)
    {
        foreach (Component c in g.GetComponents<Component>())
        {
            // Only the first public method that matches on the first matching component is used.
            // It must take no parameters when there is no argument, or one parsable parameter when
            // there is one. Later components are not tried.
            MethodInfo mi = c.GetType().GetMethods().FirstOrDefault(m => m.Name == method && m.GetParameters().Length == (arg == null ? 0 : 1)
                && (arg == null || Parsable(m.GetParameters()[0].ParameterType)));
            if (mi == null) continue;
            object[] args = arg == null ? null : new[] { Parse(arg, mi.GetParameters()[0].ParameterType) };
            object r = mi.Invoke(c, args);
            // If the method returns an IEnumerator, it is started as a coroutine on its own
            // component, since invoking it alone would not run its body.
            if (r is IEnumerator e && c is MonoBehaviour mb) mb.StartCoroutine(e);
            return;
        }
        foreach (Component c in g.GetComponents<Component>())
            if (c.GetType().GetProperty(method)?.GetValue(c) is UnityEngine.Events.UnityEvent ev) { ev.Invoke(); return; }
        throw new ArgumentException("no method " + method + " on " + g.name);
    }

    /// <summary>
    /// A method whose single parameter has any other type is skipped when an argument is given.
    /// </summary>
    static bool Parsable(Type t) { return t == typeof(int) || t == typeof(float) || t == typeof(bool) || t == typeof(string) || t.IsEnum; }
    static object Parse(string s, Type t)
    {
        if (t.IsEnum) return Enum.Parse(t, s, true);
        // Uses the invariant culture, so "0.5" parses as a float and "true" as a bool. A bad value
        // throws and Execute reports it.
        return t == typeof(string) ? s : Convert.ChangeType(s, t, Inv);
    }

    /// <summary>The event system's drag and drop of an item onto a target.</summary>
    public static void Drag(GameObject item, GameObject target)
    {
        // One event, placed at the target's world x and y, is shared by every callback of the
        // drag.
        var ev = new PointerEventData(EventSystem.current) { pointerDrag = item, position = new Vector2(target.transform.position.x, target.transform.position.y) };
        foreach (IBeginDragHandler h in item.GetComponents<IBeginDragHandler>()) h.OnBeginDrag(ev);
        foreach (IDragHandler h in item.GetComponents<IDragHandler>()) h.OnDrag(ev);
        Engine.Frame();
        // Walks up from the target and stops at the nearest object that has drop handlers. All the
        // handlers on that object receive the drop.
        for (Transform t = target.transform; t != null; t = t.parent)
        {
            IDropHandler[] drops = t.GetComponents<IDropHandler>();
            foreach (IDropHandler h in drops) h.OnDrop(ev);
            if (drops.Length > 0) break;
        }
        // Unity's bool test skips the end of the drag when a drop handler has destroyed the item.
        if (item) foreach (IEndDragHandler h in item.GetComponents<IEndDragHandler>()) h.OnEndDrag(ev);
    }

    /// <summary>Active state, position and every component's public fields and properties.</summary>
    public static string Show(GameObject g)
    {
        var sb = new System.Text.StringBuilder();
        sb.AppendLine(Path(g) + " active=" + g.activeInHierarchy + " position=" + g.transform.position + " rotation=" + g.transform.eulerAngles);
        // Transform is skipped because the header line already shows it.
        foreach (Component c in g.GetComponents<Component>().Where(c => !(c is Transform)))
        {
            sb.AppendLine("  " + c.GetType().Name);
            foreach (MemberInfo m in c.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                // Only these exact declaring types are skipped. Members declared by Behaviour,
                // such as enabled, are still listed.
                if (m.DeclaringType == typeof(Component) || m.DeclaringType == typeof(UnityEngine.Object) || m.DeclaringType == typeof(MonoBehaviour) || m.DeclaringType == typeof(object)) continue;
                object v;
                try
                {
                    // Only fields and readable, non-indexed properties are shown. A getter that
                    // throws just hides that member.
                    if (m is FieldInfo f) v = f.GetValue(c);
                    else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0 && p.CanRead) v = p.GetValue(c);
                    else continue;
                }
                catch { continue; }
                sb.AppendLine("    " + m.Name + " = " + Format(v));
            }
        }
        return sb.ToString().TrimEnd();
    }

    static string Format(object v)
    {
        // Unity's null test makes a destroyed object print as "null".
        if (v is UnityEngine.Object o) return o ? o.name : "null";
        // Strings are tested before IEnumerable, since a string would otherwise print as a list of
        // characters.
        if (v is string s) return "\"" + s + "\"";
        // Prints at most 20 entries, each formatted by this same method.
        if (v is IEnumerable e) return "[" + string.Join(", ", e.Cast<object>().Take(20).Select(Format)) + "]";
        return v == null ? "null" : Convert.ToString(v, Inv);
    }

    /// <summary>Every visible UI element of the canvases (active, not scaled to zero): texts, image fill and sprite, buttons.</summary>
    public static string Screen()
    {
        var sb = new System.Text.StringBuilder();
        // Only root canvases are taken. A nested canvas is a child of its root and is listed
        // through it, so it appears only once.
        foreach (Canvas canvas in UnityEngine.Object.FindObjectsOfType<Canvas>().Where(c => c.transform.parent == null || c.transform.parent.GetComponentInParent<Canvas>() == null))
            foreach (Transform t in canvas.GetComponentsInChildren<Transform>())
            {
                if (t.lossyScale.x == 0 || t.lossyScale.y == 0) continue;
                string line = "";
                Text text = t.GetComponent<Text>();
                if (text != null && text.enabled && !string.IsNullOrEmpty(text.text)) line += " text=\"" + text.text.Replace("\n", "\\n") + "\"";
                Image image = t.GetComponent<Image>();
                // The indicator of a StatBar above the image always shows its fill, even a full
                // one of 1.00.
                bool bar = image != null && t.GetComponentInParent<StatBar>()?.indicatorImage == image;
                // The indicator from Scenes.Bar has no sprite, so half full it prints "image=-
                // fill=0.50". A full image with no sprite that is not an indicator adds nothing.
                if (image != null && image.enabled && (image.sprite != null || image.fillAmount < 1 || bar)) line += " image=" + (image.sprite ? image.sprite.name : "-") + (image.fillAmount < 1 || bar ? " fill=" + image.fillAmount.ToString("0.00", Inv) : "");
                if (t.GetComponent<Button>() != null) line += " [button]";
                Slider slider = t.GetComponent<Slider>();
                // "0.##" prints 0.5 as "0.5" and 3 as "3".
                if (slider != null) line += " slider=" + slider.value.ToString("0.##", Inv);
                if (line != "") sb.AppendLine(Path(t.gameObject) + ":" + line);
            }
        return sb.ToString().TrimEnd();
    }
}
