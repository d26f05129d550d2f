using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the game on the stand-in: loads the Menu, then takes commands, one a line, until the end of
/// input.
/// </summary>
public static class Host
{
    public static void Main()
    {
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Run(line, Console.Out);
        }
    }

    /// <summary>
    /// hold KEY... SECONDS, tap KEY, wait SECONDS, click Play, slider VALUE, show.
    /// </summary>
    public static void Run(string line, TextWriter output)
    {
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float number = 0;
        bool numbered = words.Length > 1 && float.TryParse(words[^1], NumberStyles.Float, CultureInfo.InvariantCulture, out number);
        switch (words.Length == 0 ? "" : words[0])
        {
            case "":
                break;
            case "hold" when numbered && words.Length > 2:
                var keys = words[1..^1];
                Array.ForEach(keys, Keyboard.Press);
                Engine.Run(number);
                Array.ForEach(keys, Keyboard.Release);
                break;
            case "tap" when words.Length == 2:
                Keyboard.Press(words[1]);
                Engine.Step();
                Keyboard.Release(words[1]);
                Engine.Step();
                break;
            case "wait" when numbered && words.Length == 2:
                Engine.Run(number);
                break;
            case "click" when line.Trim() == "click Play":
                var menu = GameObject.Find("Menu");
                if (menu == null || !menu.GetComponent<CanvasGroup>().interactable)
                {
                    output.WriteLine("Play cannot be clicked now");
                    break;
                }
                menu.GetComponent<MainMenu>().PlayGame();
                Engine.Step();
                break;
            case "slider" when numbered && words.Length == 2:
                var slider = GameObject.Find("Menu")?.GetComponent<SoundSlider>();
                if (slider == null)
                {
                    output.WriteLine("no slider in this scene");
                    break;
                }
                slider.SetLevel(number);
                slider.mixer.GetFloat("MusicVol", out var volume);
                output.WriteLine(FormattableString.Invariant($"MusicVol {volume:0.##} dB"));
                break;
            case "show" when words.Length == 1:
                var scene = SceneManager.GetActiveScene();
                output.WriteLine(FormattableString.Invariant($"{scene.name} (scene {scene.buildIndex}) at {Time.time:0.00} s"));
                foreach (var root in scene.GetRootGameObjects())
                {
                    Show(root.transform, "", output);
                }
                break;
            default:
                output.WriteLine($"unknown command: {line}");
                break;
        }
    }

    private static void Show(Transform transform, string indent, TextWriter output)
    {
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        var p = transform.position;
        var line = FormattableString.Invariant($"{indent}{transform.gameObject.name} ({p.x:0.00}, {p.y:0.00}, {p.z:0.00}) yaw {Math.Round(transform.rotation.eulerAngles.y) % 360:0}");
        var group = transform.GetComponent<CanvasGroup>();
        var image = transform.GetComponent<Image>();
        var source = transform.GetComponent<AudioSource>();
        if (group != null || image != null)
        {
            line += FormattableString.Invariant($" alpha {(group != null ? group.alpha : image.color.a):0.00}");
        }
        if (source != null && source.isPlaying)
        {
            line += " playing " + (source.clip == null ? "no clip" : source.clip.name);
        }
        output.WriteLine(line);
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), indent + "  ", output);
        }
    }
}
