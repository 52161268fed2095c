/*
 * These tests drive the in-game menu by tapping the screen. Game.Menu(icon) taps the button at
 * (910, 59) and then the icon at x = 113 + 133·icon, y = 694. They check the icon bar, quitting,
 * choosing a difficulty for a new game, the sound and reset options, and the help page. The
 * ambient volume lives in a private static field of utils, so it is read through reflection.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void The_menu_button_opens_the_icon_bar_back_closes_it_escape_and_exit_quit()
    {
        Game.Load("main");
        Game.Tap(910, 59);
        foreach (string icon in new[] { "neu_en", "option_en", "hs", "frage", "back_en", "games_en", "exit_en" })
            Assert.True(Game.Drawn("gfx/icon_" + icon));
        int bonus = PhotoScript.bonus_punkte;
        // The bonus must not drop while the icon bar is open; the countdown is held meanwhile.
        Host.Run(2f);
        Assert.Equal(bonus, PhotoScript.bonus_punkte);

        // x 645 is icon 4 (113 + 4·133), the back icon, which closes the bar.
        Game.Tap(645, 694);
        Assert.Equal(0, GUIScript.menu_modus);
        Assert.False(Game.Drawn("gfx/icon_hs"));

        Game.Tap(910, 59);
        // Escape with the bar open quits. The next Game.Load resets Host.quit, so the exit icon is
        // tested on its own.
        Host.Key("escape");
        Assert.True(Host.quit);

        Game.Load("main");
        Game.Menu(6);
        Assert.True(Host.quit);
    }

    [Fact]
    public void New_game_starts_with_the_chosen_bonus_and_is_kept_for_the_next_start()
    {
        Game.Load("main");
        Game.Menu(0);
        Assert.True(Game.Drawn("gfx/hg_neu_en"));
        Game.Tap(236, 657);                                                                  // back
        Assert.Equal(1, GUIScript.menu_modus);

        Game.Tap(113, 694);
        // Hard starts the bonus at 500. The time run after the tap lets it count down a little,
        // hence the range 490 to 500.
        Game.Tap(514, 465);                                                                  // hard
        Assert.Equal(0, GUIScript.menu_modus);
        Assert.InRange(PhotoScript.bonus_punkte, 490, 500);
        Assert.Equal(3, PlayerPrefs.GetInt("last_modus", 1));

        // Loading the level again without Game.Load keeps the prefs, so last_modus 3 gives the
        // hard bonus again.
        Application.LoadLevel("main");
        Host.Run(0.5f);
        Assert.InRange(PhotoScript.bonus_punkte, 490, 500);
    }

    [Fact]
    public void Options_switch_the_sound_off_and_reset_the_hiscore()
    {
        Game.Load("main");
        PlayerPrefs.SetString("hs_name_1", "Anna");
        Game.Menu(1);
        Assert.True(Game.Drawn("gfx/haken"));
        Game.Tap(457, 237);                                                                  // sound

        Assert.False(Game.Drawn("gfx/haken"));
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        // The field is read by name and with null for the instance, so a rename or a change away
        // from static breaks this line.
        AudioSource ambiente = (AudioSource)typeof(utils).GetField("audio_ambiente", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        Assert.Equal(0f, ambiente.volume);

        Game.Tap(700, 418);                                                                  // reset hiscore
        Assert.Equal("---", PlayerPrefs.GetString("hs_name_1", ""));

        Game.Tap(512, 657);                                                                  // back
        // Count empties the output buffer, so the count after the new game sees only what that
        // game printed.
        Game.Count("sound ");
        Game.Tap(113, 694);
        Game.Tap(514, 155);
        // With sound switched off, starting a new game must print no "sound " line at all.
        Assert.Equal(0, Game.Count("sound "));
        Assert.Equal(0, GUIScript.menu_modus);
    }

    [Fact]
    public void Help_shows_its_page_and_goes_back_to_the_menu()
    {
        Game.Load("main");
        Game.Menu(3);
        Assert.True(Game.Drawn("gfx/hg_hilfe_en"));

        Game.Tap(780, 657);
        Assert.Equal(1, GUIScript.menu_modus);
        Assert.False(Game.Drawn("gfx/hg_hilfe_en"));

        // x 512 is icon 3, help again. Escape from help returns to the icon bar (menu_modus 1)
        // instead of quitting.
        Game.Tap(512, 694);
        Host.Key("escape");
        Assert.Equal(1, GUIScript.menu_modus);
    }
}
