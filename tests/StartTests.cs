/*
 * These tests start from the update scene and go into the first level, and check that the info bar
 * follows the system language.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void Update_scene_goes_on_to_the_first_level_with_target_and_info_bar()
    {
        // systemLanguage is static and outlives a test, so each test sets it.
        Application.systemLanguage = SystemLanguage.English;
        Game.Load("update");

        Assert.Contains("scene main", Game.output.ToString());
        Assert.Equal(1, PhotoScript.runde);
        Assert.True(Game.Drawn("schatten/" + Game.Target().name));
        Assert.True(Game.Drawn("level/" + Game.Target().dir + "/hintergrund"));
        Assert.Matches(@"Level: 1  0 / 6  Bonus: \d+  Score: 0$", Game.Label("Level"));
    }

    [Fact]
    public void German_system_language_gives_the_German_info_bar()
    {
        Application.systemLanguage = SystemLanguage.German;
        Game.Load("main");
        // This is restored before the asserts, so a failing assert cannot leave German for later
        // tests.
        Application.systemLanguage = SystemLanguage.English;

        Assert.Contains("Punkte: 0", Game.Label("Level"));
    }
}
