// Stand-in for the maker's server, on the address given with --urls: the update check answers from the
// app_version it is sent against --latest (the newest version), the "more games" page links back into
// the game with uniwebview:// links, and the logo is a blank PNG.
using System;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;

namespace rendafen_server
{
    public static class Program
    {
        static readonly byte[] logo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGNgAAIAAAUAAXpeqz8AAAAASUVORK5CYII=");

        public static void Main(string[] args)
        {
            Build(args).Run();
        }

        public static WebApplication Build(string[] args)
        {
            WebApplicationBuilder builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            WebApplication app = builder.Build();
            Version latest = Version.Parse(app.Configuration["latest"] ?? "1.0");

            app.MapGet("/update_check.php", (string app_version) =>
                Version.Parse(app_version) < latest ? "ok=1&update_text=Version " + latest + " is out, update now!" : "ok=0");

            app.MapGet("/rendafen/index.php", (string os) => Results.Content(
                "<html><body><h1>More games</h1>\n" +
                "<a href=\"uniwebview://link?os=" + os + "&id=com.rendafen.farm\">Farm shadows</a>\n" +
                "<a href=\"uniwebview://close\">Close</a>\n</body></html>", "text/html"));

            app.MapGet("/rendafen/logo/rendafen_logo.png", () => Results.Bytes(logo, "image/png"));
            return app;
        }
    }
}
