/*
 * These tests check the hiscore list, which is kept in PlayerPrefs as the pairs hs_name_N and
 * hs_punkte_N. They cover entering a name at the game's end, placing a score by its points, and
 * paging through the list. Seed clears the list and writes scores into the first places. Enter
 * opens an entry for a score, types a name and taps YES. Place reads one place back as "name
 * points".
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HiscoreTests
{
    /// <summary>
    /// Place n gets the name pn and the score punkte[n-1]. For example, Seed(500, 300) gives "p1
    /// 500" and "p2 300", and the later places stay as HS_Reset left them.
    /// </summary>
    static void Seed(params int[] punkte)
    {
        hiscore.HS_Reset();
        for (int n = 1; n <= punkte.Length; n++)
        {
            PlayerPrefs.SetString("hs_name_" + n, "p" + n);
            PlayerPrefs.SetString("hs_punkte_" + n, punkte[n - 1].ToString());
        }
    }

    /// <summary>
    /// Host.Type queues the text, and the next GUI.TextField call appends it to the field.
    /// </summary>
    static void Enter(string name, int punkte)
    {
        hiscore.Init_Eintrag(punkte);
        Host.Type(name);
        Game.Tap(783, 656);                                                                  // YES
    }

    /// <summary>
    /// Keys that are missing read as empty, so a place with no entry gives " ". The tests expect
    /// "--- " for a place that was reset.
    /// </summary>
    static string Place(int n)
    {
        return PlayerPrefs.GetString("hs_name_" + n, "") + " " + PlayerPrefs.GetString("hs_punkte_" + n, "");
    }

    /// <summary>
    /// Split(' ', 3)[2] drops the "label" tag and the rect. The rect prints without spaces, so what
    /// is left is the label text. In the list, this is the rank of the first row on the page.
    /// </summary>
    static string FirstLabel()
    {
        return Host.Drawn.First(d => d.StartsWith("label")).Split(' ', 3)[2];
    }

    [Fact]
    public void Game_end_entry_yes_enters_the_name_no_skips_the_tick_is_kept()
    {
        Game.Load("main");
        Game.Find();
        Host.Key("t");
        // The score is read after "t" has ended the game, so it is the score that the entry
        // offers.
        int punkte = PhotoScript.gesamt_punkte;
        Host.Type("Anna");
        Assert.Contains("field", Host.Drawn.Last(d => d.Contains("Anna")));
        Game.Tap(509, 656);                                                                  // Game Center tick off
        Game.Tap(783, 656);

        Assert.Equal(0, hiscore.hs_modus);
        Assert.Equal("Anna " + punkte, Place(1));
        Assert.Equal(DateTime.Now.ToString("dd.MM.yy"), PlayerPrefs.GetString("hs_datum_1", ""));
        // The default of 1 means a missing key fails the test, so the tick must have been written
        // as 0.
        Assert.Equal(0, PlayerPrefs.GetInt("gc_eintrag", 1));

        // 5000 would outrank Anna, but NO writes nothing, so place 2 keeps its reset value.
        hiscore.Init_Eintrag(5000);
        Game.Tap(236, 656);                                                                  // NO
        Assert.Equal(0, hiscore.hs_modus);
        Assert.Equal("--- ", Place(2));
    }

    [Fact]
    public void A_score_takes_its_place_by_points_and_shifts_the_rest_down()
    {
        Game.Load("main");
        Seed(500, 300);
        Enter("first", 600);
        Assert.Equal(new[] { "first 600", "p1 500", "p2 300", "--- " }, new[] { Place(1), Place(2), Place(3), Place(4) });

        Seed(500, 300);
        Enter("between", 400);
        Assert.Equal(new[] { "p1 500", "between 400", "p2 300" }, new[] { Place(1), Place(2), Place(3) });

        Seed(500, 300);
        // On a tie the new score goes below the existing one: "equal 300" takes place 2 and pushes
        // p2 down to place 3.
        Enter("equal", 300);
        Assert.Equal(new[] { "p1 500", "equal 300", "p2 300" }, new[] { Place(1), Place(2), Place(3) });

        // The list holds 100 places filled with 1000. A score of 5 ranks below all of them, so it
        // gets no place and place 100 is unchanged.
        Seed(Enumerable.Repeat(1000, 100).ToArray());
        Enter("late", 5);
        Assert.Equal("p100 1000", Place(100));
        Assert.DoesNotContain(Enumerable.Range(1, 100), n => Place(n).StartsWith("late"));
    }

    [Fact]
    public void The_list_shows_ten_pages_that_wrap_around_and_goes_back_to_the_menu()
    {
        Game.Load("main");
        Seed(900, 800);
        Game.Menu(2);
        Assert.Equal("1", FirstLabel());
        Assert.NotNull(Game.Label("p2"));

        // Each page shows ten places. From page 1, "previous" wraps to page 10, whose first rank
        // is 91.
        Game.Tap(234, 656);                                                                  // previous: 1 -> 10
        Assert.Equal("91", FirstLabel());
        Game.Tap(780, 656);                                                                  // next: 10 -> 1
        Assert.Equal("1", FirstLabel());
        Game.Tap(780, 656);
        Assert.Equal("11", FirstLabel());

        // Back leaves the list but keeps the icon bar open, which is why icon_hs is still drawn.
        Game.Tap(596, 656);                                                                  // back
        Assert.Equal(0, hiscore.hs_modus);
        Assert.True(Game.Drawn("gfx/icon_hs"));

        // x 379 is icon 2 (113 + 2·133), so this reopens the list. Escape then closes it and goes
        // back to the icon bar instead of quitting.
        Game.Tap(379, 694);
        Host.Key("escape");
        Assert.Equal(0, hiscore.hs_modus);
        Assert.Equal(1, GUIScript.menu_modus);
    }
}
