// Plays the Unity engine's part for the scripts in src/: builds each scene as its scene asset
// would, then runs one frame for each line of standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;

public static class Program
{
    public static void Main()
    {
        // Scene 0 is the menu; the tests call Start(1) to go straight to the level.
        Start(0);
        string line;
        // Ends at end of input or once the game quits. A line that throws is printed and the loop
        // goes on, so one bad line does not stop the run.
        while (!Application.hasQuit && (line = Console.ReadLine()) != null)
        {
            try
            {
                Step(line);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }

    public static void Start(int scene)
    {
        Application.hasQuit = false;
        PlayerLoop.buildScene = Build;
        PlayerLoop.LoadScene(scene);
    }

    /// <summary>
    /// One line, one frame: keys pressed, Name.Method(argument) messages sent before the frame,
    /// and ?Name objects printed after it.
    /// </summary>
    public static void Step(string line)
    {
        // RemoveEmptyEntries keeps every word at least one character long, so w[0] below cannot
        // throw on doubled spaces.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A word with a dot is a message, other words are keys, and ?Name words are printed.
        // Messages go out before the frame, so their effects show within that same frame.
        foreach (var word in words.Where(w => w[0] != '?' && w.Contains('.')))
        {
            int dot = word.IndexOf('.'), open = word.IndexOf('(');
            // Find skips inactive objects, so a message to one of them is reported as not in the
            // scene.
            var target = GameObject.Find(word[..dot]);
            if (target)
            {
                // The argument runs from after the '(' to one short of the end, which assumes a
                // closing ')'. "Attack3HB(1)" sends the string "1", never a number.
                target.SendMessage(open < 0 ? word[(dot + 1)..] : word[(dot + 1)..open], open < 0 ? null : word[(open + 1)..^1]);
            }
            else
            {
                Console.WriteLine(word[..dot] + " is not in the scene");
            }
        }
        PlayerLoop.Frame(words.Where(w => w[0] != '?' && !w.Contains('.')).ToArray());
        foreach (var word in words.Where(w => w[0] == '?'))
        {
            Print(word[1..]);
        }
    }

    static void Print(string name)
    {
        // Unlike Find, this searches every object, so inactive ones still print, with active
        // False.
        var go = PlayerLoop.objects.FirstOrDefault(o => o.name == name);
        if (go == null)
        {
            Console.WriteLine(name + " is not in the scene");
            return;
        }
        Console.WriteLine($"{name}: position {go.transform.position} scale {go.transform.localScale} layer {go.layer} active {go.activeSelf}");
        foreach (var c in go.GetComponents<Component>())
        {
            // Known engine components print their state; any other component falls back to all its
            // public fields, static and inherited ones too.
            Console.WriteLine("  " + c.GetType().Name + ": " + c switch
            {
                Animator a => string.Join(", ", a.values.Select(p => p.Key + " " + Text(p.Value))),
                Rigidbody2D rb => $"velocity {rb.velocity} gravityScale {Text(rb.gravityScale)}",
                Collider2D box => "enabled " + box.enabled,
                AudioSource source => Text(source),
                _ => string.Join(", ", c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static | BindingFlags.FlattenHierarchy)
                    .Select(f => f.Name + " " + Text(f.GetValue(c))))
            });
        }
    }

    /// <summary>
    /// Floats print with the invariant culture and at most four decimals, so 0.28f shows as "0.28"
    /// and 1/3 as "0.3333", whatever the machine's locale.
    /// </summary>
    static string Text(object value) => value switch
    {
        float f => f.ToString("0.####", CultureInfo.InvariantCulture),
        Array array => "[" + string.Join(", ", array.Cast<object>().Select(Text)) + "]",
        AudioSource source => "volume " + Text(source.volume) + (source.isPlaying ? " played" : ""),
        _ => value?.ToString() ?? "null"
    };

    /// <summary>
    /// Scene 0 is the menu; every other index is the level.
    /// </summary>
    static void Build(int index)
    {
        Console.WriteLine("scene " + index);
        if (index == 0)
        {
            new GameObject("Menu").AddComponent<MainMenu>();
            return;
        }
        var gm = new GameObject("GM");
        gm.AddComponent<GameManager>();
        new GameObject("Hell");
        new GameObject("Heaven");
        // The ground's top is at y 0 (centre -0.5, height 1). Each body below is placed with its
        // box bottom on that line.
        Box(Place("Ground", null, 0, -0.5f, 10), 60, 1, false);

        var audio = new GameObject("Audio");
        var music = audio.AddComponent<AudioManager>();
        // Each call adds new sources, so the four arrays never share one.
        AudioSource[] Sources(int count) => Enumerable.Range(0, count).Select(i => audio.AddComponent<AudioSource>()).ToArray();
        music.melody = Sources(2);
        music.bass = Sources(2);
        music.chords = Sources(2);
        music.chainSfx = Sources(3);
        music.melodyMix = new AudioMixer { name = "melody" };
        music.bassMix = new AudioMixer { name = "bass" };
        music.hvChordMix = new AudioMixer { name = "heaven chords" };
        music.hllChordMix = new AudioMixer { name = "hell chords" };

        // Scale 2 doubles the box to 1 by 1.6 in the world, so y 0.8 puts its bottom at 0.8 - 0.8
        // = 0.
        var player = Body("PlayerChar", 0, 0.8f, 2, 0.5f, 0.8f, 6);
        player.GetComponent<Rigidbody2D>().gravityScale = 5;
        var input = player.AddComponent<PlayerInput>();
        input.GM = gm;
        input.gameAudio = audio;
        // Both attack boxes start off. Their local offsets are doubled by the player's scale, so
        // the slash sits 1 to the side.
        input.attacks = new[] { Off(Box(Place("Slash", player.transform, 0.5f, 0, 7), 0.5f, 0.5f, true)), Off(Box(Place("UpSlash", player.transform, 0, 0.6f, 7), 0.5f, 0.4f, true)) };
        input.attacks[0].gameObject.AddComponent<PlayerAttack>();

        var camera = new GameObject("Camera").AddComponent<Camera>();
        camera.hearts = Enumerable.Range(0, 6).Select(i => Place("Heart" + i, camera.transform, i, 0)).ToArray();
        foreach (var heart in camera.hearts)
        {
            heart.AddComponent<Animator>();
        }

        // Height 1 times scale 3 gives a half-height of 1.5, so y 1.5 puts FK's bottom on the
        // ground.
        var fk = Body("FK", 12, 1.5f, 3, 1, 1, 0);
        fk.AddComponent<FKBehaviors>();
        fk.AddComponent<FKStats>();
        var boxes = fk.AddComponent<HitBoxManager>();
        BoxCollider2D HitBox(string name) => Off(Box(Place(name, fk.transform, 0.5f, 0, 0), 1, 1, true));
        // Every public field of HitBoxManager gets a disabled trigger box named after it; an array
        // field gets three, named with 0 to 2 appended. The default box is then switched back on
        // at FK's centre.
        foreach (var field in typeof(HitBoxManager).GetFields())
        {
            field.SetValue(boxes, field.FieldType.IsArray ? Enumerable.Range(0, 3).Select(i => HitBox(field.Name + i)).ToArray() : HitBox(field.Name));
        }
        boxes.DefaultHB.enabled = true;
        boxes.DefaultHB.transform.localPosition = new Vector3();
        boxes.DefaultHB.gameObject.AddComponent<FKHB>();
        boxes.Defend.gameObject.AddComponent<Defend>();

        var minion = Body("Minion", -10, 0.5f, 1, 1, 1, 0);
        var behaviors = minion.AddComponent<BasicMinionBehaviors>();
        behaviors.stats = minion.AddComponent<BasicMinionAI>();
        behaviors.player = player;
        behaviors.anims = minion.GetComponent<Animator>();
        behaviors.rb = minion.GetComponent<Rigidbody2D>();
        behaviors.attackDist = 2;
        Box(Place("Zone", minion.transform, 0, 0, 0), 10, 3, true).gameObject.AddComponent<Detecting>();

        Box(Place("Spikes", null, -20, 0.25f, 9), 2, 0.5f, true);
        Box(Place("Exit", null, 25, 1, 0), 1, 2, true).gameObject.tag = "Level2";
    }

    static GameObject Place(string name, Transform parent, float x, float y, int layer = 0)
    {
        var go = new GameObject(name) { layer = layer };
        go.transform.parent = parent;
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static GameObject Body(string name, float x, float y, float scale, float width, float height, int layer)
    {
        var go = Place(name, null, x, y, layer);
        go.transform.localScale = new Vector3(scale, scale, 1);
        go.AddComponent<Animator>();
        go.AddComponent<Rigidbody2D>();
        Box(go, width, height, false);
        return go;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Returns the box so that a newly built box can be switched off inline.
    /// </summary>
    static BoxCollider2D Off(BoxCollider2D box)
    {
        box.enabled = false;
        return box;
    }
}
