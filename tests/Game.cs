// Test helpers: the scenes as the example builds them, played through the engine stand-in's host side.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static StringWriter output;

    // a new phone (no prefs) and the game's statics as at a first start; the server's fields on 127.0.0.1
    public static void Load(string scene, int modus = 1, string server = "http://127.0.0.1:9")
    {
        Host.LoadPrefs("no-prefs-file");
        PlayerPrefs.SetInt("last_modus", modus);
        Host.quit = false;
        GUIScript.menu_modus = 0;
        hiscore.hs_modus = 0;
        Windows8Handler.SNAP = false;
        PhotoScript.pause = false;
        output = new StringWriter();
        Console.SetOut(output);
        Scenes.Register(server);
        Application.LoadLevel(scene);
        Host.Run(0.5f);
    }

    public static string Label(string text)
    {
        return Host.Drawn.FirstOrDefault(d => d.StartsWith("label") && d.Contains(text));
    }

    public static bool Drawn(string texture)
    {
        return Host.Drawn.Any(d => d.StartsWith("texture") && d.Contains(" " + texture));
    }

    // a click, then a little time, as a player's next click comes
    public static void Tap(float x, float y)
    {
        Host.Click(x, y);
        // 0.6 s is longer than the 0.3 s click block HS_Zeigen sets.
        Host.Run(0.6f);
    }

    public static void Tap(Rect r)
    {
        Tap(r.x + r.width / 2, r.y + r.height / 2);
    }

    // entries 1 to 8 of the level: the animals (the 9th is the background)
    public static c_element[] Animals()
    {
        return PhotoScript.te.Skip(1).Take(8).ToArray();
    }

    public static c_element Target()
    {
        // The sought animal is the entry whose datei matches such_element at such_zeiger. Null
        // entries are skipped.
        return PhotoScript.te.First(e => e != null && e.datei == PhotoScript.such_element[PhotoScript.such_zeiger].datei);
    }

    // a click on the sought animal, then the photo's second
    public static void Find()
    {
        Tap(Target().rect);
        Host.Run(0.5f);
    }

    /// <summary>
    /// Returns how often text appeared since the last call, then empties the buffer. For example,
    /// "sound sound " counted with "sound " gives 2.
    /// </summary>
    public static int Count(string text)
    {
        string o = output.ToString();
        output.GetStringBuilder().Clear();
        return (o.Length - o.Replace(text, "").Length) / text.Length;
    }

    // the menu button top right, then the icon (0 new, 1 options, 2 hiscore, 3 help, 4 back, 5 games, 6 exit)
    public static void Menu(int icon)
    {
        // Icons are 133 px apart from x 113, so icon 2 (hiscore) is at 379.
        Tap(910, 59);
        Tap(113 + icon * 133, 694);
    }
}
