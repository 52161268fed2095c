// The host's part: what Unity's player and the phone do around the game. It loads the update scene,
// then plays the frames from the commands typed on standard input (see README).
using System;
using System.Globalization;
using UnityEngine;

string server = null, prefs = null;
// German only when the UI culture's two-letter code is "de", English for any other culture; the
// --lang option below overrides this.
Application.systemLanguage = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "de" ? SystemLanguage.German : SystemLanguage.English;
// Arguments are read as name-value pairs: an unknown name is skipped together with its value, and
// a last argument without a value is ignored.
for (int i = 0; i + 1 < args.Length; i += 2)
{
    switch (args[i])
    {
        case "--lang":   Application.systemLanguage = Enum.Parse<SystemLanguage>(args[i + 1]); break;
        case "--server": server = args[i + 1]; break;
        case "--prefs":  prefs = args[i + 1]; break;
    }
}
// This must come before the first Host.Frame, which builds the update scene, so that its scripts
// already see the saved PlayerPrefs.
if (prefs != null) Host.LoadPrefs(prefs);

Scenes.Register(server);
Application.LoadLevel("update");
// LoadLevel only records the scene's name; this frame builds the scene at its end, so the new
// scripts get Awake now and Start on the next frame.
Host.Frame();

string line;
while (!Host.quit && (line = Console.ReadLine()) != null)
{
    // Splits off the command word from the rest, so "click 100 200" gives "click" and "100 200".
    string[] w = line.Trim().Split(' ', 2);
    string arg = w.Length > 1 ? w[1] : string.Empty;
    switch (w[0])
    {
        case "click":        string[] p = arg.Split(' '); Host.Click(float.Parse(p[0], CultureInfo.InvariantCulture), float.Parse(p[1], CultureInfo.InvariantCulture)); break;
        case "key":          Host.Key(arg); break;
        case "type":         Host.Type(arg); break;
        case "wait":         Host.Run(float.Parse(arg, CultureInfo.InvariantCulture)); break;
        case "screen":       Host.Drawn.ForEach(Console.WriteLine); break;
        // Any word but "on" means off; the frame that follows lets the scripts react to the
        // change.
        case "snap":         Windows8Handler.PauseGame(arg == "on"); Host.Frame(); break;
        case "background":   Host.Send("OnApplicationPause", arg == "on"); Host.Frame(); break;
        case "web":          Host.Find<UniWebView>()?.Follow(arg); Host.Frame(); break;
        case "banner":
            if (arg == "top")    rendafen_ads.Create_Banner(rendafen_ads.banner_pos.oben);
            if (arg == "bottom") rendafen_ads.Create_Banner(rendafen_ads.banner_pos.unten);
            if (arg == "show")   rendafen_ads.Show_Banner();
            if (arg == "hide")   rendafen_ads.Hide_Banner();
            break;
        case "interstitial": rendafen_ads.Show_Interstitial(); break;
        case "quit":         Application.Quit(); break;
        case "":             break;
        default:             Console.WriteLine("unknown command: " + line); break;
    }
}
if (prefs != null) Host.SavePrefs(prefs);
