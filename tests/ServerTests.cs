using System.Linq;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class ServerTests
{
    // the server stand-in on a free port of 127.0.0.1
    static WebApplication Server(string latest, out string url)
    {
        // Port 0 lets the system pick a free port. The real address is known only after
        // StartAsync, from app.Urls.
        WebApplication app = rendafen_server.Program.Build(new[] { "--urls", "http://127.0.0.1:0", "--latest", latest });
        app.StartAsync().Wait();
        url = app.Urls.First();
        return app;
    }

    [Fact]
    public void A_newer_version_shows_the_notice_its_button_opens_the_store_x_goes_on()
    {
        using WebApplication app = Server("1.1", out string url);
        // The game reports version 1.0 and --latest is 1.1, so the notice appears and main is not
        // loaded yet.
        Game.Load("update", server: url);
        Assert.NotNull(Game.Label("Version 1.1 is out"));
        Assert.DoesNotContain("scene main", Game.output.ToString());

        Game.Tap(500, 660);
        // The store button opens the market page for the bundle id set in Scenes.
        Assert.Contains("OpenURL market://details?id=com.rendafen.schatten", Game.output.ToString());
        Game.Tap(836, 64);
        Assert.Contains("scene main", Game.output.ToString());
    }

    [Fact]
    public void The_same_version_an_answer_without_ok_or_no_server_goes_on_to_the_game()
    {
        using (WebApplication app = Server("1.0", out string url))
        {
            Game.Load("update", server: url);
            Assert.Contains("scene main", Game.output.ToString());
        }
        // This server answers without an ok flag at all, and the game must still go on to main.
        using (WebApplication app = WebApplication.Create(new[] { "--urls", "http://127.0.0.1:0" }))
        {
            app.MapGet("/update_check.php", () => "update_text=no flag");
            app.StartAsync().Wait();
            Game.Load("update", server: app.Urls.First());
            Assert.Contains("scene main", Game.output.ToString());
        }
        // This uses Game.Load's default address, with no server started for it.
        Game.Load("update");
        Assert.Contains("scene main", Game.output.ToString());
    }

    [Fact]
    public void More_games_opens_the_page_under_the_bar_closes_and_follows_the_app()
    {
        using WebApplication app = Server("1.0", out string url);
        Game.Load("main", server: url);
        Game.Menu(5);

        // The page is asked for with the platform, screen size and language, and is shown below a
        // 76 px top bar.
        Assert.Contains("web view " + url + "/rendafen/index.php?os=android&width=1024&height=768&lang=English below 76 px", Game.output.ToString());
        Assert.True(Game.Drawn(url + "/rendafen/logo/rendafen_logo.png"));
        Assert.True(Game.Drawn("rendafen/www_close"));

        // A pause closes the web view and resuming opens it again, and each prints one line.
        Host.Send("OnApplicationPause", true);
        Assert.Equal(1, Game.Count("web view closed"));
        Host.Send("OnApplicationPause", false);
        Assert.Equal(1, Game.Count("web view " + url));

        // The close button at the top right ends the view. The icon bar stays, so icon_games_en is
        // still drawn.
        Game.Tap(986, 38);                                                                   // close button
        Assert.False(rendafen_www.AKTIV);
        Assert.Equal(1, Game.Count("web view closed"));
        Assert.True(Game.Drawn("gfx/icon_games_en"));
    }

    [Fact]
    public void Page_messages_close_link_to_the_store_and_show_an_interstitial()
    {
        using WebApplication app = Server("1.0", out string url);
        Game.Load("main", server: url);
        Game.Menu(5);

        // Follow raises the message without any page, so each message is tested directly.
        Host.Find<UniWebView>().Follow("uniwebview://interstitial");
        Assert.Equal(1, Game.Count("opened and closed"));
        Host.Find<UniWebView>().Follow("uniwebview://link?os=android&id=com.rendafen.farm");
        Assert.Contains("OpenURL market://details?id=com.rendafen.farm", Game.output.ToString());
        // Following a store link closes the view. A resume brings it back for the next message.
        Assert.Null(Host.Find<UniWebView>());

        Host.Send("OnApplicationPause", false);
        Host.Find<UniWebView>().Follow("uniwebview://link?os=ios&id=42");
        // An ios link opens the App Store address instead of the market.
        Assert.Contains("OpenURL https://itunes.apple.com/app/42", Game.output.ToString());

        Host.Send("OnApplicationPause", false);
        Host.Find<UniWebView>().Follow("uniwebview://close");
        Assert.False(rendafen_www.AKTIV);
        Assert.Null(Host.Find<UniWebView>());
    }

    [Fact]
    public void Ads_get_their_ids_at_start_and_show_banners_and_interstitials()
    {
        Game.Load("main");
        // The start loads an interstitial with the Android id that Scenes sets.
        Assert.Contains("ads: interstitial android-interstitial loaded", Game.output.ToString());

        rendafen_ads.Create_Banner(rendafen_ads.banner_pos.unten);
        rendafen_ads.Show_Banner();
        rendafen_ads.Hide_Banner();
        rendafen_ads.Show_Interstitial();
        // The order matters. The banner for "unten" sits at LowerCenter and is shown and hidden.
        // After the interstitial opens and closes, the next one is loaded.
        Assert.Matches(@"banner android-banner LowerCenter SMART_BANNER\s+.*LowerCenter shown\s+.*LowerCenter hidden\s+Show_Interstitial\s+.*opened and closed\s+.*loaded",
            Game.output.ToString());
    }
}
