/*
 * Shows a remote page in an embedded web view below a blue title bar that carries a downloaded
 * logo and a close button. Open builds the page address from the platform, the screen size and the
 * system language, lays out the bar and sets AKTIV, which makes Update and OnGUI handle the bar.
 * Open_URL replaces any existing UniWebView, keeps it hidden until OnLoadComplete reports success,
 * and routes messages from the page to OnReceivedMessage. Close_WWW and pausing the app destroy
 * the view; resuming while AKTIV reopens the start page. All state is static and shared.
 */
using UnityEngine; 
using System.Collections;
using System.Collections.Generic;

public class rendafen_www : MonoBehaviour
{
    /// <summary>
    /// True while the bar and web view are open; Update and OnGUI act only while it is set.
    /// </summary>
    public  static bool          AKTIV;
    private static UniWebView    _webView;                  // Unity3d WebView
    public  static string        main_url = "https://games.example/rendafen/index.php";
    public  static string        logo_url = "https://games.example/rendafen/logo/rendafen_logo.png";
    /// <summary>
    /// Gates every log line in this class.
    /// </summary>
    private static bool          DEBUG_ON = true;

    // menu
    private static Rect      rectMenu;                   // rect Menu
    private static Texture2D bmpMenu;

    private static Rect      rectClose;                  // rect Close-Button
    private static Texture2D bmpClose;

    private static Rect      rectLogo;                   // rect Logo
    private static Texture2D bmpLogo;

    // _______________________________________________________

    void Start() 
    {
        AKTIV = false;
        // The logo download starts at once, so it may finish before the first Open.
        StartCoroutine(Load_Logo());
    }    

    void Update()
    {
        if(AKTIV) Update_Menu();
    }

    void OnGUI()
    {
        if(AKTIV) Draw_Menu();
    }    

    // ______________________________________________________

    void OnApplicationPause(bool paused) 
    {	   
        // On pause the view is destroyed but AKTIV stays set, so resuming calls Open again and
        // reloads the start address rather than the page last shown.
        if(paused) 
        {
            if(AKTIV)
            {
                DestroyImmediate(_webView); 
                _webView = null; 
            }
        }    
        else
        {
            if(AKTIV)
            {
                Open();
            }
        }
    }

    // ______________________________________________________

    public static void Open()
    {
        // The os parameter is always "android", and lang is the SystemLanguage enum name, for
        // example "German".
        string my_os  = "android";  
        int    my_ws  = Screen.width;
        int    my_hs  = Screen.height;
        string my_lan = Application.systemLanguage.ToString();

        Init_Menu(); 
        Open_URL(main_url + "?os=" + my_os + "&width=" + my_ws + "&height=" + my_hs + "&lang=" + my_lan);
     }

    // ______________________________________________________
    //
    //  M E N U 
    //
    // ______________________________________________________

    private static void Init_Menu() 
    {
        // The bar height is a tenth of the screen height in landscape and a twentieth in portrait,
        // computed with integer division. Example: 720 high in landscape gives 72; 1920 high in
        // portrait gives 96.
        float mrh = 50.0f;

        if(Screen.width > Screen.height) mrh = Screen.height/10; else mrh = Screen.height/20;
        rectMenu = new Rect(0, 0, Screen.width, mrh); 

        // A 1 x 1 blue texture, stretched over the bar rectangle when drawn.
        bmpMenu  = new Texture2D(1,1,TextureFormat.ARGB32, false);
        bmpMenu.SetPixel(0,0,new Color(0.0f, 0.0f, 0.7f));
        bmpMenu.Apply(false);

        // Logo and close button are sized from the bar height, so rectMenu has to be set first.
        if(bmpLogo != null)    Make_Logo();
        Make_Button_Close();

        AKTIV = true;
    }

    // _____________________________________________________

    private static void Update_Menu()
    {
        // Reacts on mouse press, while the high-score screens react on release.
        if(!Input.GetKeyDown("mouse 0")) return;

        if(MausMenuRect(rectClose)) Close_WWW();                // CLOSE-Button
    }

    // _____________________________________________________

    private static void Draw_Menu()
    {
        GUI.DrawTexture(rectMenu, bmpMenu);
        if(bmpLogo != null) GUI.DrawTexture(rectLogo, bmpLogo);

        if(bmpClose != null) GUI.DrawTexture(rectClose, bmpClose);
    }

    // _____________________________________________________

    private static void Close_WWW() 
    {
        DestroyImmediate(_webView); 
        _webView = null; 

        AKTIV = false;
    }
  
    // ______________________________________________________
    //
    //  Web - Browser
    // ______________________________________________________
    
    public static void Open_URL(string was)
    {
        // Only one view exists at a time; an earlier one is removed before the new component is
        // added.
        if (_webView != null) 
        {
            Destroy(_webView); 
            _webView = null; 
        }

        // The component is added to the scene object named "_MAIN", which has to exist.
        _webView = GameObject.Find("_MAIN").AddComponent<UniWebView>();
        _webView.OnLoadComplete     += OnLoadComplete;
        _webView.OnReceivedMessage  += OnReceivedMessage;

        int abs_y = (int)rectMenu.height; 
        
        _webView.SetUseWideViewPort(true);
        // The top inset equals the bar height, so the bar stays visible above the page.
        _webView.insets = new UniWebViewEdgeInsets(abs_y, 0, 0, 0);

        _webView.ShowToolBar(false);
        _webView.SetTransparentBackground(false);
        // The view stays hidden while loading; OnLoadComplete shows it once loading succeeds.
        _webView.Hide(false, UniWebViewTransitionEdge.None, 0.4f, null);
    
        _webView.LoadWithOverviewMode(true);
        _webView.url = was;
        _webView.Load();
    }

    // ______________________________________________________

    private static void OnReceivedMessage(UniWebView webView, UniWebViewMessage message) 
    {
        // The page sends messages by path. "close" closes the view, "interstitial" shows an ad,
        // "test" only logs, and "link" opens a store page.
        if (message.path == "close")
        {
            Close_WWW();
        }

        if(message.path == "interstitial")
        {
            rendafen_ads.Show_Interstitial();
        }

        if(message.path == "test")
        {
            if (DEBUG_ON) Debug.Log("WWW ACTION: test");
        }

        if(message.path == "link") // link : Link to App-Store
        {
            if (DEBUG_ON) Debug.Log("WWW ACTION: link");
            if(message.args["os"] == "android")
            {
                string app_id = message.args["id"];
                string store_url = "market://details?id=" + app_id;
                if (DEBUG_ON) Debug.Log("store_url: " + store_url);
                DestroyImmediate(_webView); 
                _webView = null; 

                Application.OpenURL(store_url);
            }
            if(message.args["os"] == "ios")
            {
                string app_id = message.args["id"];
                string store_url = "https://itunes.apple.com/app/" + app_id;
                if (DEBUG_ON) Debug.Log("store_url: " + store_url);
                DestroyImmediate(_webView); 
                _webView = null; 

                Application.OpenURL(store_url);
            }
        }
    }

    // ______________________________________________________

    private static void OnLoadComplete(UniWebView webView, bool success, string errorMessage) 
    {
        if (success) 
        {
            webView.Show(false, UniWebViewTransitionEdge.None, 0.4f, null);
        } 
        else 
        {
            // On failure the view stays hidden and the bar remains.
            if (DEBUG_ON) Debug.LogError("Something wrong in web view loading: " + errorMessage);   
        }
    }

    public static IEnumerator Load_Logo()
    {
        // The blank 512 x 512 placeholder is non-null until the download ends, so an Init_Menu
        // that runs earlier lays out a square logo. On error it is set to null, and the logo is
        // then skipped.
        bmpLogo    = new Texture2D(512,512);

            WWW www = new WWW(logo_url); 
            yield return www;                                   // Foto laden

            if(!string.IsNullOrEmpty(www.error)) 
            {
                bmpLogo = null;
                if (DEBUG_ON) Debug.Log("LOGO www.error: " + www.error);
            }
            else
            {
                if(www.isDone)
                {
                    bmpLogo = www.texture; 
                    if (DEBUG_ON) Debug.Log("Photo OK!");
                }
                else
                {
                    if (DEBUG_ON) Debug.Log("ERROR: Photo");
                    bmpLogo = null;
                }
            }
    }

    private static void Make_Logo()
    {
        if (DEBUG_ON) Debug.Log("bmpLogo " + bmpLogo.width + " " + bmpLogo.height);

        // The logo fills the bar height at its own aspect ratio. Example: a 400 x 100 logo in a
        // 72-pixel bar is 288 pixels wide, placed at the left.
        float ratio   = (float)bmpLogo.width / (float)bmpLogo.height;   // Ratio bmp

        int rx = 0;
        int ry = 0;
        int rh = (int)rectMenu.height;
        int rw = (int)(rh * ratio);

        rectLogo = new Rect(rx, ry, rw, rh); 
    
        if (DEBUG_ON) Debug.Log("Make_Logo: " + rectLogo);
    }

    private static void Make_Button_Close()
    {
        bmpClose    = Resources.Load("rendafen/www_close") as Texture2D;

        // The close button is scaled the same way and placed against the right edge.
        float ratio   = (float)bmpClose.width / (float)bmpClose.height;   // Ratio bmp

        int h = (int)rectMenu.height;
        int w = (int)(h * ratio);
        int x = Screen.width - w;
        int y = 0;

        rectClose = new Rect(x, y, w, h); 
    }

    // ______________________________________________________

    private static bool MausMenuRect(Rect r)
    {
        float mx = Input.mousePosition.x;
        // Mouse coordinates start at the bottom of the screen and GUI coordinates at the top, so y
        // is flipped. Points exactly on an edge count as outside.
        float my = Mathf.Abs(Input.mousePosition.y - Screen.height);

        if(mx > r.x && mx < r.x + r.width)
        {
            if(my > r.y && my < r.y + r.height) return true;
        }
        return false;
    }
}
