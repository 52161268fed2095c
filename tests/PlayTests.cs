/*
 * These tests play the main scene: finding and missing the animal, the timing of each difficulty,
 * rounds and the game's end, pause, flies, animal sounds and snapping. Timing goes through
 * Host.Run in seconds and Host.Frame in single frames. Fly, Mitte and Near pick a fly that can be
 * clicked from the texture lines drawn in the frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests
{
    [Fact]
    public void Finding_the_animal_adds_the_bonus_and_shows_its_photo_another_caws()
    {
        Game.Load("main");
        Host.Run(2f);
        c_element target = Game.Target();
        int bonus = PhotoScript.bonus_punkte;
        // The bonus is read before the tap because a find adds it and then resets it.
        Game.Tap(target.rect);

        // A fly over the target adds 10 to the same click, so the gain beyond the bonus is 0 or
        // 10.
        Assert.Contains(PhotoScript.gesamt_punkte - bonus, new[] { 0, 10 });                 // a fly may sit there
        Assert.True(Game.Drawn("fotos/" + target.name));
        Assert.NotNull(Game.Label("+ " + bonus));
        Assert.Equal(1, PhotoScript.such_gefunden);
        Assert.NotEqual(target.name, Game.Target().name);
        Assert.InRange(PhotoScript.bonus_punkte, 98, 100);                                  // reset on a find

        Host.Run(0.5f);
        int punkte = PhotoScript.gesamt_punkte;
        Game.Count("sound caw");
        // This clicks an animal that is not the target. It should caw once, add nothing beyond a
        // possible fly, and leave the find count at 1.
        Game.Tap(Game.Animals().First(e => e.name != Game.Target().name).rect);

        Assert.Equal(1, Game.Count("sound caw"));
        Assert.Contains(PhotoScript.gesamt_punkte - punkte, new[] { 0, 10 });
        Assert.Equal(1, PhotoScript.such_gefunden);
    }

    [Fact]
    public void Difficulty_sets_the_bonus_countdown_the_target_change_and_the_fading()
    {
        // a point each 0.5 s, 0.3 s, 0.1 s, at 30 frames a second
        foreach ((int modus, int bonus, int wechsel, int min, int max) in new[] { (1, 100, 0, 5, 6), (2, 300, 5, 9, 10), (3, 500, 3, 22, 30) })
        {
            Game.Load("main", modus);
            // Game.Load already runs 0.5 s, so the bonus may have dropped below its start.
            Assert.InRange(PhotoScript.bonus_punkte, bonus - 16, bonus);
            int b = PhotoScript.bonus_punkte;
            Host.Run(3f);
            Assert.InRange(b - PhotoScript.bonus_punkte, min, max);

            // The game prints this text on each change of target.
            const string wechselt = "anzahl rest_such_objekte";
            Game.Count(wechselt);
            if (wechsel == 0)
            {
                Host.Run(6f);
                Assert.Equal(0, Game.Count(wechselt));
            }
            else
            {
                // This waits up to 200 frames for a change, so the next interval is measured from
                // a change. Then it checks that nothing happens at wechsel − 0.1 s and exactly one
                // change by wechsel + 0.1 s.
                for (int i = 0; i < 200 && Game.Count(wechselt) == 0; i++) Host.Frame();
                Host.Run(wechsel - 0.1f);
                Assert.Equal(0, Game.Count(wechselt));
                Host.Run(0.2f);
                Assert.Equal(1, Game.Count(wechselt));
            }
            float alpha = 1f;                                                               // in hard some animal fades out
            // 600 frames at 30 a second are 20 s. The lowest alpha of any animal over them must
            // stay at 1 in easy and medium and fall below 1 in hard.
            for (int i = 0; i < 600; i++)
            {
                Host.Frame();
                alpha = System.Math.Min(alpha, Game.Animals().Min(e => e.alpha));
            }
            Assert.Equal(modus < 3, alpha == 1f);
        }
    }

    [Fact]
    public void Six_finds_end_a_round_the_third_round_ends_the_game()
    {
        Game.Load("main");
        string[] levels = new string[3];
        for (int runde = 1; runde <= 3; runde++)
        {
            Assert.Equal(runde, PhotoScript.runde);
            levels[runde - 1] = Game.Target().dir;
            for (int i = 1; i <= 6; i++)
            {
                // The pattern checks the info bar before each find: round r and i − 1 finds of 6
                // so far.
                Assert.Matches("Level: " + runde + "  " + (i - 1) + " / 6", Game.Label("Level"));
                Game.Find();
            }
        }

        // Each of the three rounds uses a different level folder.
        Assert.Equal(3, levels.Distinct().Count());
        Assert.False(PhotoScript.spiel_laeuft);
        // hs_modus 2 is the name entry that opens at the game's end.
        Assert.Equal(2, hiscore.hs_modus);
        Assert.NotNull(Game.Label("New highscore!"));
    }

    [Fact]
    public void Key_t_ends_the_game()
    {
        Game.Load("main");
        Host.Key("t");

        Assert.False(PhotoScript.spiel_laeuft);
        // Even a game ended at once with score 0 gets the entry, since the hiscore list is empty
        // at a first start.
        Assert.NotNull(Game.Label("New highscore!"));
    }

    [Fact]
    public void Escape_pauses_the_game_until_the_next_escape()
    {
        Game.Load("main");
        Host.Key("escape");
        int bonus = PhotoScript.bonus_punkte;
        Host.Run(2f);

        Assert.True(PhotoScript.pause);
        Assert.NotNull(Game.Label("PAUSE"));
        Assert.Equal(bonus, PhotoScript.bonus_punkte);

        Host.Key("escape");
        Host.Run(1f);
        Assert.Null(Game.Label("PAUSE"));
        Assert.True(PhotoScript.bonus_punkte < bonus);
    }

    [Fact]
    public void A_click_on_a_fly_gives_10_points_and_hides_it_a_hidden_one_or_one_under_the_menu_nothing()
    {
        Game.Load("main");
        // Five seconds give the flies time to appear.
        Host.Run(5f);
        Vector2 fly = Fly();
        Host.Click(fly.x, fly.y);
        Assert.Equal(10, PhotoScript.gesamt_punkte);
        // Hitting a fly hides it, so one fewer fly is drawn and 4 are left. Twenty seconds later
        // all 5 are drawn again.
        Assert.Equal(4, Host.Drawn.Count(d => d.Contains("gfx/muecke1")));
        // The hidden fly's spot still takes clicks, but it must score nothing.
        Host.Click(fly.x, fly.y);                                                           // the hidden fly is still there
        Assert.Equal(10, PhotoScript.gesamt_punkte);
        Host.Run(20.5f);
        Assert.Equal(5, Host.Drawn.Count(d => d.Contains("gfx/muecke1")));

        fly = Fly();
        // With the icon bar open, a click on a fly neither scores nor closes the menu.
        Host.Click(910, 59);
        Host.Click(fly.x, fly.y);
        Assert.Equal(1, GUIScript.menu_modus);
        Assert.Equal(10, PhotoScript.gesamt_punkte);
    }

    // a fly clear of the animals, the other flies, the menu button and the menu's icon bar
    static Vector2 Fly()
    {
        Vector2 fly = default;
        // This tries up to 300 frames. A default Vector2 with x 0 means no fly has been found yet.
        for (int i = 0; i < 300 && fly.x == 0; i++)
        {
            Host.Frame();
            Vector2[] flies = Host.Drawn.Where(d => d.Contains("gfx/muecke1")).Select(Mitte).ToArray();
            // y between 130 and 600 keeps clear of the menu button at y 59 and the icon bar at y
            // 694. The count must be 1, so no other fly lies within 60 px and the click hits only
            // this one.
            fly = flies.FirstOrDefault(c => c.y > 130 && c.y < 600 && !Game.Animals().Any(e => Near(e.rect, c))
                && flies.Count(o => Mathf.Abs(o.x - c.x) < 60 && Mathf.Abs(o.y - c.y) < 60) == 1);
        }
        return fly;
    }

    static Vector2 Mitte(string drawn)
    {
        // A drawn line reads "texture x,y,w,h name". The second token is parsed, and its centre is
        // (x + w/2, y + h/2).
        float[] f = drawn.Split(' ')[1].Split(',').Select(float.Parse).ToArray();
        return new Vector2(f[0] + f[2] / 2, f[1] + f[3] / 2);
    }

    static bool Near(Rect r, Vector2 p)
    {
        // The rect is grown by 5 px on each side, so a fly at an animal's edge also counts as
        // near.
        return p.x > r.x - 5 && p.x < r.x + r.width + 5 && p.y > r.y - 5 && p.y < r.y + r.height + 5;
    }

    [Fact]
    public void Animal_sounds_come_while_no_menu_is_shown()
    {
        Game.Load("main");
        // Twelve seconds are enough for at least one random animal sound. The regex lists the
        // sounds the test accepts.
        Host.Run(12f);
        Assert.Matches(@"Neuer Sound\s+sound (cow|hund5|hund11|katze3|katze4|katze7|kids|pferd1|pferd3|pferd15)\s", Game.output.ToString());

        Game.Tap(910, 59);
        Game.Count("Neuer Sound");
        Host.Run(12f);
        Assert.Equal(0, Game.Count("Neuer Sound"));
    }

    [Fact]
    public void Snapping_stops_the_game_and_shows_the_snap_picture_unsnapping_goes_on()
    {
        Game.Load("main");
        // gfx/snap is the texture that Scenes sets as bmpSnap.
        Windows8Handler.PauseGame(true);
        int bonus = PhotoScript.bonus_punkte;
        Host.Run(2f);

        Assert.True(Game.Drawn("gfx/snap"));
        Assert.Equal(bonus, PhotoScript.bonus_punkte);

        Windows8Handler.PauseGame(false);
        Host.Run(1f);
        Assert.False(PhotoScript.pause);
        Assert.True(PhotoScript.bonus_punkte < bonus);
        Assert.NotNull(Game.Label("Level"));
    }
}
