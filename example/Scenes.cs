// The scenes as Unity would load them, built from the project's classes. Art is blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static partial class Scenes
{
    /// <summary>Registers the menu and game scenes with the engine stand-in.</summary>
    public static void Register()
    {
        // The game builder creates a new GameScene on each load, so no state carries over between
        // loads.
        Engine.RegisterScene("menu", Menu);
        Engine.RegisterScene("game", () => new GameScene().Build());
    }

    // ---- small builders ----
    public static GameObject Obj(string name, Transform parent = null, params Type[] components)
    {
        var g = new GameObject(name, components);
        // With false, the child keeps its local values under the parent.
        if (parent != null) g.transform.SetParent(parent, false);
        return g;
    }
    public static GameObject Obj(string name, Vector3 position, Transform parent = null, params Type[] components)
    {
        GameObject g = Obj(name, parent, components);
        // Set after parenting, so this is the world position whatever the parent is.
        g.transform.position = position;
        return g;
    }
    public static T Add<T>(string name, Transform parent = null) where T : Component { return Obj(name, parent).AddComponent<T>(); }
    public static GameObject Panel(string name, Transform parent, bool active = true)
    {
        GameObject g = Obj(name, parent, typeof(RectTransform));
        g.SetActive(active);
        return g;
    }
    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Panel(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }
    public static Image Img(string name, Transform parent, Sprite sprite = null)
    {
        Image i = Panel(name, parent).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }
    /// <summary>A button: an image, a caption and onClick wired as the inspector would.</summary>
    public static Button Btn(string name, Transform parent, Action onClick = null, bool active = true)
    {
        Image i = Img(name, parent);
        Button b = i.gameObject.AddComponent<Button>();
        if (onClick != null) b.onClick.AddListener(() => onClick());
        // Deactivated only after the Button is added and wired. An inactive button can still be
        // found by Host.Get, which also searches inactive objects.
        i.gameObject.SetActive(active);
        return b;
    }
    public static Sprite Blank(string name)
    {
        // A 1×1 texture with a centred pivot. It is named so that Host.Screen and Host.Show print
        // that name.
        Sprite s = Sprite.Create(new Texture2D(1, 1), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
        s.name = name;
        return s;
    }
    public static AudioSource Sound(string name, Transform parent = null) { return Add<AudioSource>(name, parent); }
    public static BoxCollider Box(GameObject g, Vector3 size, bool trigger = false)
    {
        BoxCollider b = g.AddComponent<BoxCollider>();
        b.size = size;
        b.isTrigger = trigger;
        return b;
    }
    /// <summary>A stat bar: the bar, its back and the indicator image it fills.</summary>
    public static StatBar Bar(string name, Transform parent, bool active = true)
    {
        GameObject g = Panel(name, parent);
        Img("Back", g.transform);
        StatBar bar = g.AddComponent<StatBar>();
        bar.indicatorImage = Img("Indicator", g.transform);
        bar.BarIndicator = bar.indicatorImage.gameObject;
        bar.BarBack = g.transform.Find("Back").gameObject;
        // Deactivated last, after all three fields of the bar are set.
        g.SetActive(active);
        return bar;
    }
    public static Canvas Canvas(string name, Transform parent = null)
    {
        GameObject g = Obj(name, parent, typeof(RectTransform));
        return g.AddComponent<Canvas>();
    }

    // ---- the menu scene ----
    public static void Menu()
    {
        // Host.Drag builds its pointer events on EventSystem.current.
        Obj("EventSystem").AddComponent<EventSystem>();
        Obj("Network").AddComponent<MELTALOR.Network>();
        Transform canvas = Canvas("Canvas").transform;
        MenuManager menu = Obj("MenuManager").AddComponent<MenuManager>();
        menu.MainMenu = (RectTransform)Panel("MainMenu", canvas).transform;
        menu.LevelMenu = (RectTransform)Panel("LevelMenu", canvas).transform;
        // Gives five star sprites, star0 to star4, with LevelMax 5, and six level buttons, Level1
        // to Level6.
        menu.star = Enumerable.Range(0, 5).Select(i => Blank("star" + i)).ToArray();
        menu.blocked = Blank("blocked");
        menu.playerInfo.LevelMax = 5;
        menu.lvlButton = Enumerable.Range(1, 6).Select(i =>
        {
            // i is Select's own parameter for each element, so each button loads its own number:
            // Level3 calls LoadLevel(3).
            Button b = Btn("Level" + i, menu.LevelMenu, () => menu.LoadLevel(i));
            Img("Image", b.transform);
            Label("Number", b.transform, i.ToString());
            return b.gameObject;
        }).ToArray();
        Text loading = Label("loading", canvas, "Loading...");
        // Only the Text component is disabled. The object stays active, so Host.Screen skips its
        // text, while textLoading still refers to the object.
        loading.enabled = false;
        menu.textLoading = loading.gameObject;
        Btn("BtnPlay", menu.MainMenu, () => { menu.ShowPanel(menu.LevelMenu); });
        Btn("BtnSurvival", menu.MainMenu, menu.LoadSurvival);
        Btn("BtnMoreGames", menu.MainMenu, () => menu.OpenGameURL("https://example.com/games"));
        // Called last, so whatever it adds goes onto the finished menu canvas.
        MenuExtras(canvas);
    }

    static partial void MenuExtras(Transform canvas);
}
