// The engine's part: builds the game's scenes in code, with the scripts of src/ wired as the
// scene files would wire them. Blank placeholders stand for art; the values are picked here once.
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.InputSystem;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine.Load once the old scene's objects are gone; every GameObject
/// made here joins the new scene as it is constructed, and each AddComponent sends the script's
/// Awake at once.
/// </summary>
public static class Scenes
{
    // The mixers are assets, so they outlive the scenes.
    public static readonly AudioMixer Music = new AudioMixer { name = "Music" }, Sfx = new AudioMixer { name = "SFX" };

    public static void Register()
    {
        // The start scene holds only the loader object.
        Engine.Register("start", () => Make("Loader").AddComponent<IntroLoader>());
        Engine.Register("intro", Intro);
        // Both levels share one builder; the number only changes the goal's tag.
        Engine.Register("Level 1", () => Level(1));
        Engine.Register("Level 2", () => Level(2));
    }

    /// <summary>
    /// The parent is set before localPosition, so x and y are offsets from the parent; with no
    /// parent they are world coordinates.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, bool active = true)
    {
        var g = new GameObject(name);
        g.transform.parent = parent;
        g.transform.localPosition = new Vector3(x, y);
        g.SetActive(active);
        return g;
    }

    // Sets a serialized field, private ones included, as the scene file does.
    static void Set(object script, string field, object value) =>
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);

    static void Intro()
    {
        var music = Make("Music").AddComponent<PlayMusic>();
        // The playlist keeps this order: index 0 the menu track, index 1 the game track, which
        // starts silent.
        music.playlist.Add(Make("MenuTrack", music.transform).AddComponent<AudioSource>());
        music.playlist.Add(Make("GameTrack", music.transform).AddComponent<AudioSource>());
        music.playlist[1].volume = 0;

        // The menu starts hidden, so Find reaches its buttons only once it is active.
        var menu = Make("Menu", active: false);
        var intro = Make("Intro").AddComponent<preActive>();
        intro.press = Make("Press", active: false);
        intro.press.AddComponent<Text>().text = "press any key";
        intro.Menu = menu;
        intro.ani = intro.gameObject.AddComponent<Animator>();
        intro.ani.defaultState = "idle";
        intro.mm = music;
        intro.aEsperar = 3;

        var icons = new List<Sprite>();
        // One button per OverMe.animado value before none, each 100 px lower: value 0 at y 200,
        // value 1 at y 100.
        for (var kind = OverMe.animado.Play; kind < OverMe.animado.none; kind++)
        {
            // Every button gets the same list, which grows as the loop runs, so afterwards each
            // sees all the icons in enum order.
            icons.Add(new Sprite { name = "icon " + kind });
            var button = Make(kind.ToString(), menu.transform, 0, 200 - 100 * (int)kind).AddComponent<OverMe>();
            button.este = kind;
            button.icono = button.gameObject.AddComponent<Image>();
            button.misAni = button.gameObject.AddComponent<Animator>();
            button.misAni.defaultState = "none";
            button.icons = icons;
        }

        var mixer = Make("Mixer").AddComponent<AudioMixerCodigo>();
        mixer.musica = Music;
        mixer.sfx = Sfx;
        // These are the sliders the slider command sets before calling the mixer's methods.
        mixer.MS = Make("MusicSlider", mixer.transform).AddComponent<Slider>();
        mixer.FXS = Make("SfxSlider", mixer.transform).AddComponent<Slider>();

        // The panel starts inactive; its three score lines sit at y -40, -80 and -120, with Jugar
        // below at -200.
        var panel = Make("ScorePanel", active: false);
        var list = Make("Scores", panel.transform);
        for (int i = 1; i <= 3; i++)
        {
            Make("Score " + i, list.transform, 0, -40 * i).AddComponent<TextMeshProUGUI>();
        }
        Make("Jugar", panel.transform, 0, -200).AddComponent<Button>();
        var ui = Make("UI").AddComponent<UIManager>();
        // These UIManager fields are non-public, so they are filled through Set.
        Set(ui, "PantallaScoreLv", panel);
        Set(ui, "score", Make("ScoreManager").AddComponent<ScoreManager>());
        foreach (string text in new[] { "PuntajeMasAlto", "PuntajeMasActual", "Calificacion" })
        {
            Set(ui, text, Make(text, ui.transform).AddComponent<TextMeshProUGUI>());
        }
        for (int n = 1; n <= 2; n++)
        {
            // A copy per pass: the lambdas would otherwise share n, which ends at 3, and both
            // buttons would pass 3.
            int level = n;
            // Level buttons sit in the menu at x 300, y 0 for level 1 and -100 for level 2.
            Make("Level " + n, menu.transform, 300, 100 - 100 * n).AddComponent<Button>().onClick.AddListener(() =>
            {
                ui.setPantallaScoreLv(true);
                ui.openLvlScore(level);
            });
        }

        // The ship's localPosition is in screen-centred pixels, as the script compares it with the mouse.
        var touch = Make("Touch").AddComponent<tocar_pantalla>();
        touch.Personaje = Make("Ship");
        touch.Fuerzas = 20;
        touch.Limites = new Vector2(300, 300);
        touch.friccion = 600;
    }

    // The bubble starts at (0, 0) under the shooter, a coin at x -2 and the goal at x -4 to its left,
    // spikes along y -5: idle, a shot hits it in about 1.4 s; moved off x 0, it sinks onto the spikes.
    static void Level(int n)
    {
        var bubble = Make("Bubble");
        bubble.tag = "Player";
        var bb = bubble.AddComponent<BubbleMovement>();
        Set(bb, "BforceAcc", 2f);
        Set(bb, "BforceMax", 3f);
        // The body lets the bubble's box trigger against the bodiless coin, goal and spikes, since
        // a pair needs at least one body.
        bubble.AddComponent<Rigidbody2D>();
        // A 2×2 box meets the 1×1 coin once centres are under 1.5 apart on both axes, so from x 0
        // the bubble reaches the coin at -2 after passing x -0.5.
        bubble.AddComponent<BoxCollider2D>().size = new Vector2(2, 2);
        bubble.AddComponent<ScoreManager>();

        var camera = Make("Main Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        Set(camera.AddComponent<GameManager>(), "score", Make("Score").AddComponent<Text>());
        var follow = camera.AddComponent<cameraControl>();
        Set(follow, "target", bubble.transform);
        Set(follow, "limit", 1f);

        var input = bubble.AddComponent<PlayerInput>();
        // Left and right arrows both feed MoveDirection, Space the Bubble action and R the
        // camera's ResetLevel.
        input.Bind(bb.MoveDirection, KeyCode.LeftArrow, KeyCode.RightArrow);
        input.Bind(bb.Bubble, KeyCode.Space);
        input.Bind(follow.ResetLevel, KeyCode.R);

        var back = Make("BackGround").AddComponent<BackGround>();
        back.topLimit = 1;
        back.bottomLimit = -4;
        // Three empty layers, handed over as the private array.
        var layers = new Transform[3];
        for (int i = 0; i < 3; i++)
        {
            layers[i] = Make("Layer " + i, back.transform).transform;
        }
        Set(back, "Capas", layers);

        var coin = Make("Coin", null, -2, 0);
        coin.tag = "coins";
        coin.AddComponent<BoxCollider2D>();
        coin.AddComponent<Coins>().Value = 1;
        var goal = Make("Goal", null, -4, 0);
        // The tag names the level, nivel1 or nivel2; the 1×10 box spans y -5 to 5.
        goal.tag = "nivel" + n;
        goal.AddComponent<BoxCollider2D>().size = new Vector2(1, 10);
        var spikes = Make("Spikes", null, 0, -5);
        spikes.tag = "puas";
        // The box spans x -20 to 20 and y -5.5 to -4.5.
        spikes.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

        var enemy = Make("Enemy", null, 2, 3);
        var patrol = enemy.AddComponent<Patrol>();
        enemy.AddComponent<Rigidbody2D>();
        // The points are the enemy's children, starting at world x 1 and 4 at y 3.
        patrol.targets = new[] { Make("Point A", enemy.transform, -1, 0).transform, Make("Point B", enemy.transform, 2, 0).transform };
        patrol.delay = new[] { 1f, 0.5f };
        Set(patrol, "speed", 2f);

        // Kept out of the scene, the shot never updates or triggers; Instantiate makes live copies
        // with its tag, scale and a Proyectil of speed 8.
        var shot = Engine.Prefab("Shot");
        shot.tag = "Proyectil";
        shot.AddComponent<Proyectil>().speed = 8;
        shot.AddComponent<Rigidbody2D>();
        shot.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
        var shooter = Make("Shooter", null, 0, 2).AddComponent<Shoot>();
        var anim = shooter.gameObject.AddComponent<Animator>();
        anim.defaultState = "Idle";
        // The Attack trigger plays Shoot for 0.4 s, then the controller returns to Idle.
        anim.clips["Shoot"] = 0.4f;
        anim.triggers["Attack"] = "Shoot";
        Set(shooter, "anim", anim);
        Set(shooter, "proPrefab", shot);
        Set(shooter, "ShootDelay", 1f);

        var floor = Make("Floor", null, 0, -3);
        // The renderer is 2×0.5, but the box keeps the default 1×1 size.
        floor.AddComponent<SpriteRenderer>().size = new Vector2(2, 0.5f);
        floor.AddComponent<BoxCollider2D>();
        floor.AddComponent<ColBox>();
        var waves = Make("Waves", null, 0, -6);
        waves.AddComponent<SpriteRenderer>().size = new Vector2(40, 1);
        waves.AddComponent<BoxCollider2D>();
        waves.AddComponent<Olas>();

        var planet = Make("Planet", null, 5, -1);
        // The moon starts 1 to the right of the planet, at world (6, -1).
        Make("Moon", planet.transform, 1, 0).AddComponent<Rotator>().m_Speed = 90;
        var strip = Make("Strip", null, 0, 4).AddComponent<SpriteRenderer>();
        strip.gameObject.AddComponent<ScrollTexture>().spriteRenderer = strip;
    }
}
