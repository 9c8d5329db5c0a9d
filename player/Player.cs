// The start: stands in for the Unity player and for the scene file, which is not written.
// It builds the scene, runs the player loop at a fixed frame time and reads typed lines.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Player
{
    /// <summary>One object per component that a job uses, named after the component's type.</summary>
    public static readonly string[] SceneComponents =
    {
        "MilenorManager", "MilenorInitialization", "StageManager", "Statistics", "CoinRegenerator",
        "AchievementManager", "Settings", "ScreenStageStart", "ScreenStageStartBoss",
        "ScreenStageStartChallenge", "ScreenStageFinished", "ScreenShop", "ScreenStats",
        "ScreenWheelOfFortune", "GameCenter",
        "NotificationManager", "Collectables", "FlyController", "SlowDownZone", "SlowMotionOverlay",
        "SocialAvatar", "ShakeTessaRotta", "UIController", "MilenorPayment", "MilenorAssets", "MilenorAppTrack", "MilenorMessaging",
        "MilenorChannel", "MilenorNotificationService", "MilenorApplicationQuitManager", "MilenorStorage", "MilenorFriends",
    };

    public static void BuildScene()
    {
        typeof(StageManager).Assembly.GetTypes(); // the game's assembly is loaded before its types are asked for by name
        foreach (string type in SceneComponents)
        {
            var go = new GameObject(type);
            go.SetActive(false); // Awake runs once the fields are assigned, as when a scene loads
            Wire(go, go.AddComponent(type));
            go.SetActive(true);
        }
        // What a scene gives some of these objects beside their component.
        GameObject.Find("Collectables").AddComponent<Collider2D>();
        GameObject.Find("SlowDownZone").AddComponent<AudioSource>();
        GameObject.Find("SocialAvatar").AddComponent<SpriteRenderer>();
        WireAchievementPrefab(GameObject.Find("AchievementManager").GetComponent<AchievementManager>());
        new GameObject("AchievementContainer");
        GameObject.Find("SlowMotionOverlay").AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
    }

    /// <summary>The achievement list's item template: a wired AchievementItem whose locales each have a TextMesh.</summary>
    static void WireAchievementPrefab(AchievementManager manager)
    {
        UnityEngine.Object.Destroy(manager.AchievementPrefab); // the plain child Wire gave it
        manager.AchievementPrefab = GameObject.CreateTemplate("AchievementItem");
        var item = manager.AchievementPrefab.AddComponent<AchievementItem>();
        Wire(manager.AchievementPrefab, item);
        foreach (TextMeshLocale locale in new[] { item.descriptionLocale, item.statusLocale, item.groupStatusLocale })
            locale.gameObject.AddComponent<TextMesh>();
        item.statusLocale.requestedLocale = "ACH_STATUS";
        item.groupStatusLocale.requestedLocale = "ACH_PROGRESS";
    }

    /// <summary>Fills each public engine-object field that a scene would assign with a new child named after it.</summary>
    static void Wire(GameObject owner, Component component)
    {
        foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (!typeof(UnityEngine.Object).IsAssignableFrom(type) || type.IsAbstract || field.GetValue(component) != null)
                continue;
            object value;
            if (type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                var child = new GameObject(field.Name);
                child.transform.SetParent(owner.transform);
                if (component is ScreenShop && type == typeof(GameObject))
                    child.AddComponent<Collider>(); // the shop's buttons
                value = type == typeof(GameObject) ? child : type == typeof(Transform) ? child.transform : (object)child.AddComponent(type.Name);
            }
            else
            {
                var asset = (UnityEngine.Object)Activator.CreateInstance(type, true);
                asset.name = field.Name;
                value = asset;
            }
            field.SetValue(component, value);
        }
    }

    public static int Main(string[] args)
    {
        Host.Development = args.Contains("-development");
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0)
                continue;
            switch (words[0])
            {
                case "frames":
                    int count;
                    for (int i = words.Length > 1 && int.TryParse(words[1], out count) ? count : 1; i > 0; i--)
                        Host.Frame();
                    break;
                case "pause": Host.Pause(true); break;
                case "resume": Host.Pause(false); break;
                case "quit": Host.Quit(); return 0;
                case "send":
                    GameObject target = words.Length > 2 ? GameObject.Find(words[1]) : null;
                    if (target == null)
                        Console.WriteLine("No object named " + (words.Length > 1 ? words[1] : "(none)"));
                    else
                        target.SendMessage(words[2], words.Length > 3 ? ParseArg(words[3]) : null);
                    break;
                case "show":
                    GameObject shown = words.Length > 1 ? GameObject.Find(words[1]) : null;
                    if (shown == null)
                        Console.WriteLine("No object named " + (words.Length > 1 ? words[1] : "(none)"));
                    else
                        Show(shown, "");
                    break;
                default:
                    Console.WriteLine("Unknown command: " + words[0]);
                    break;
            }
        }
        Host.Quit();
        return 0;
    }

    static object ParseArg(string arg)
    {
        int i; float f; bool b;
        if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out f)) return f;
        if (bool.TryParse(arg, out b)) return b;
        return arg;
    }

    /// <summary>Prints the object and its children: active state, texts, renderers, sprite colours, animator frames.</summary>
    public static void Show(GameObject go, string indent)
    {
        string line = indent + go.name + (go.activeSelf ? "" : " (inactive)");
        foreach (Component c in go.GetComponents<Component>())
        {
            if (c is TextMesh text) line += " text=\"" + text.text + "\"";
            else if (c is SpriteRenderer sprite) line += " sprite" + (sprite.enabled ? "" : "(off)") + " color=" + sprite.color;
            else if (c is Renderer renderer) line += " renderer=" + (renderer.enabled ? "on" : "off");
            else if (c is tk2dSpriteAnimator animator) line += " frame=" + animator.CurrentFrame;
            else if (c is tk2dBaseSprite tk2d) line += " color=" + tk2d.color;
        }
        Console.WriteLine(line.Replace("\n", "\\n"));
        for (int i = 0; i < go.transform.childCount; i++)
            Show(go.transform.GetChild(i).gameObject, indent + "  ");
    }
}
