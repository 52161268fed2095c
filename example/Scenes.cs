// The game's two scenes as the Unity editor holds them: the objects, their scripts and the fields set on them.
// The player settings (version, bundle) and the server's address stand here too.
using UnityEngine;

public static class Scenes
{
    public static void Register(string server)
    {
        Application.version = "1.0";
        Application.bundleIdentifier = "com.rendafen.schatten";

        if (server != null)
        {
            rendafen_www.main_url = server + "/rendafen/index.php";
            rendafen_www.logo_url = server + "/rendafen/logo/rendafen_logo.png";
        }

        Host.scenes["update"] = () =>
        {
            rendafen_updatecheck check = new GameObject("update").AddComponent<rendafen_updatecheck>();
            check.start_scene = "main";
            if (server != null) check.service_url = server + "/update_check.php?mode=check";
        };

        Host.scenes["main"] = () =>
        {
            GameObject main = new GameObject("_MAIN");
            main.AddComponent<GUIScript>().bmpSnap = Resources.Load("gfx/snap") as Texture2D;
            main.AddComponent<PhotoScript>();
            main.AddComponent<ParticleScript>();
            main.AddComponent<hiscore>();
            main.AddComponent<ZufallSoundScript>();
            main.AddComponent<rendafen_www>();
            rendafen_ads ads = main.AddComponent<rendafen_ads>();
            ads.android_banner_id = "android-banner";
            ads.android_interstitial_id = "android-interstitial";
            ads.ios_banner_id = "ios-banner";
            ads.ios_interstitial_id = "ios-interstitial";
        };
    }
}
