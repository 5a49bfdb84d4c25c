// The start: registers the scenes, reads commands from standard input one line at a time, runs the
// frames and prints what the active scene shows. The scripts' Debug.Log goes to standard error.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each command is one line of words split on spaces; Run answers with the scene dump from Show, or
/// with one line naming what went wrong.
/// </summary>
public static class Commands
{
    /// <summary>
    /// Prints the start scene, then answers each line until standard input ends; frames run only
    /// when a command asks, so the game stands still between commands.
    /// </summary>
    static void Main()
    {
        Console.Write(Start());
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    // Builds the first scene, which leaves for the intro in its first frame.
    public static string Start()
    {
        // Keeps the numbers that Show formats, such as volume and mixer values, written with a dot
        // whatever the machine's settings, as Number parses them.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // Only builds the scene; no frame has run, so the first dump shows the start scene before
        // it moves on.
        Engine.Load("start");
        return Show();
    }

    public static string Run(string line)
    {
        // A blank line gives no words, so FirstOrDefault is null and the default case reports it;
        // a missing later word throws IndexOutOfRangeException, caught below.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (w.FirstOrDefault())
            {
                case "wait":
                    // wait 60 runs 60 frames, one second of game time at Time.deltaTime's 1/60 s.
                    Frames(int.Parse(w[1]));
                    break;
                case "hold":
                    // Names must match KeyCode members exactly, as in hold LeftArrow,Space 30; an
                    // unknown name throws before any key is held, so none is left down.
                    var keys = w[1].Split(',').Select(Enum.Parse<KeyCode>).ToArray();
                    int frames = int.Parse(w[2]);
                    // Keys are released only after the last frame, so hold Space 1 gives scripts
                    // one frame where GetKey and GetKeyDown are both true.
                    Array.ForEach(keys, Input.Hold);
                    Frames(frames);
                    Array.ForEach(keys, Input.Release);
                    break;
                case "mouse":
                    // Scripts see the new pointer only on the next frame run by wait or hold.
                    Input.mousePosition = new Vector3(Number(w[1]), Number(w[2]));
                    break;
                case "hover":
                    // Calls the handler directly; an object without one is left alone but still
                    // dumped.
                    Find(w[1]).GetComponent<IPointerEnterHandler>()?.OnPointerEnter(new PointerEventData());
                    break;
                case "leave":
                    Find(w[1]).GetComponent<IPointerExitHandler>()?.OnPointerExit(new PointerEventData());
                    break;
                case "slider" when w[1] == "music" || w[1] == "sfx":
                    // As the sliders' bindings do: set the value, then call the mixer's method.
                    var mixer = Find("Mixer").GetComponent<AudioMixerCodigo>();
                    (w[1] == "music" ? mixer.MS : mixer.FXS).value = Number(w[2]);
                    if (w[1] == "music")
                    {
                        mixer.MoverSlider_Musica();
                    }
                    else
                    {
                        mixer.MoverSlider_SFX();
                    }
                    break;
                case "click" when w[1] == "level" || w[1] == "play":
                    // A name with a space can't be one word, so click level 2 builds Level 2 here;
                    // Jugar is found only while its panel is active.
                    Find(w[1] == "level" ? "Level " + w[2] : "Jugar").GetComponent<Button>().onClick.Invoke();
                    break;
                default:
                    return "unknown command: " + line + "\n";
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return "cannot do '" + line + "': " + e.Message + "\n";
        }
        return Show();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Frame();
        }
    }

    static float Number(string s) => float.Parse(s, CultureInfo.InvariantCulture);

    /// <summary>
    /// The first match in creation order wins; inactive objects are skipped, and no match throws
    /// ArgumentException, reported by Run.
    /// </summary>
    static GameObject Find(string name) =>
        Engine.Objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? throw new ArgumentException("no active object " + name);

    // The active scene's name, a line for each active object, and the mixers' values.
    public static string Show()
    {
        // Objects come in creation order, and only those active in the hierarchy, so a hidden
        // menu's children are left out.
        var s = new StringBuilder("scene " + SceneManager.GetActiveScene().name + "\n");
        foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
        {
            s.Append("  " + g.name + " at " + g.transform.position + " scale " + g.transform.localScale);
            string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMeshProUGUI>()?.text;
            if (text != null)
            {
                s.Append(" text \"" + text + "\"");
            }
            if (g.GetComponent<Image>() is Image image)
            {
                s.Append(" sprite " + (image.sprite?.name ?? "none"));
            }
            if (g.GetComponent<Animator>() is Animator animator)
            {
                s.Append(" animator " + animator.state);
            }
            if (g.GetComponent<AudioSource>() is AudioSource audio)
            {
                s.Append($" audio volume {audio.volume:0.00}" + (audio.isPlaying ? " playing" : " stopped"));
            }
            if (g.GetComponent<SpriteRenderer>() is SpriteRenderer sprite)
            {
                s.Append(" texture offset " + sprite.material.mainTextureOffset + " order " + sprite.sortingOrder);
            }
            if (g.GetComponent<BoxCollider2D>() is BoxCollider2D box)
            {
                s.Append(" collider " + box.size);
            }
            s.Append('\n');
        }
        // The mixers are static, so these values carry over scene loads.
        Scenes.Music.GetFloat(AudioMixerCodigo.Musica, out float music);
        Scenes.Sfx.GetFloat(AudioMixerCodigo.SFX_mixer, out float sfx);
        return s.Append($"  mixers {AudioMixerCodigo.Musica} {music:0.00} {AudioMixerCodigo.SFX_mixer} {sfx:0.00}\n").ToString();
    }
}
