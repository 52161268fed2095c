/*
 * Keeps a 100-place high-score table in PlayerPrefs and draws it, or a form for entering a new
 * score, with Unity's immediate-mode GUI. A caller opens a view through HS_Zeigen or Init_Eintrag.
 * Each sizes a square window from the screen, loads its graphics and sets hs_modus. Update and
 * OnGUI then route clicks and drawing by that mode, and setting hs_modus back to 0 closes the
 * view. All state is static, so every instance of the component shares the table, the window
 * rectangle and the scale factor. Scores are kept as strings in 1-based arrays that HS_Read fills
 * from PlayerPrefs and HS_Write stores back.
 */
using UnityEngine;
using System;

public class hiscore : MonoBehaviour
{
    /// <summary>
    /// Number of table places; the arrays below get one extra slot because places are indexed 1 to
    /// 100 and index 0 is never used.
    /// </summary>
    private static int     hs_max_plaetze = 100;
    /// <summary>
    /// Name, date and score per place share the same index, so every shift or copy has to move all
    /// three arrays together.
    /// </summary>
    private static string[]  hs_name = new string[hs_max_plaetze+1];
    private static string[] hs_datum = new string[hs_max_plaetze+1];
    private static string[]  hs_punkte = new string[hs_max_plaetze+1];

    /// <summary>
    /// 0 means no view is open, and Update and OnGUI then do nothing.
    /// </summary>
    public  static int     hs_modus = 0;    // 1 = show_highscore , 2 = eintrag_highscore 

    /// <summary>
    /// Current page and page count of the list view, ten places per page.
    /// </summary>
    private static int   hs_seite = 0;
    private static int   hs_max_seiten = 0;

    /// <summary>
    /// Square window, centred horizontally below the ad strip; every layout rectangle is offset
    /// from its corner.
    /// </summary>
    private static Rect     rectHSWin;

    private static Texture2D bmpHG;


    private static Font     fnt_hs;
    /// <summary>
    /// Window width divided by 1024, so positions given for a 1024 x 1024 layout are multiplied by
    /// it to fit the screen.
    /// </summary>
    private static float    scf;

    private static Texture2D bmpDunkel;             // Graphik

    private static int      f_size;

    private static string   eintrag_name;
    private static int      eintrag_punkte;
    private static Rect     rectEintragName;
    private static Rect     rectEintragPunkte;
    /// <summary>
    /// Checkbox state on the entry form, loaded from and saved to the PlayerPrefs key "gc_eintrag".
    /// </summary>
    private static bool     GameCenterEintrag;
    private static Texture2D bmpHaken;
    private static Rect     rectHaken;

    // ___________________________________________________

   	void Start () 
   	{
        bmpHaken = Resources.Load("gfx/haken") as Texture2D; 
	}
	
    // ___________________________________________________

	void Update ()
    {
        // Clicks are ignored until the shared timer runs out; HS_Zeigen pushes it 0.3 s ahead, so
        // a mouse release just after opening the list is not read as a click inside it.
        if(Time.time < GUIScript.next_click_timer) return;

        if(Input.GetKeyUp("mouse 0"))
        {
            if(hs_modus == 1) Event_Draw();
            if(hs_modus == 2) Event_Eintrag();
        }

        // Escape closes either view and also calls GUIScript.Init_Menu, which the in-window close
        // buttons do not.
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            if(hs_modus == 1) 
            {
                hs_modus = 0;
                GUIScript.Init_Menu();
            }
            if(hs_modus == 2) 
            {
                hs_modus = 0;
                GUIScript.Init_Menu();
            }
        }
	}

    // ___________________________________________________

    void OnGUI()
    {
        // A lower depth draws this GUI above GUI drawn at a higher depth.
        GUI.depth = -1;
        if(hs_modus == 1) HS_Draw();
        if(hs_modus == 2) Draw_Eintrag();
    }

    // ___________________________________________________

    private static void Start_GC()
    {
        Debug.Log("*** Start Gamecenter ...");
    }

    // ___________________________________________________

    void Eintrag_GC(int punkte)
    {
    }

    // ___________________________________________________

    public static void Init_Eintrag(int punkte)
    {
        // Prepares the entry form for a score and switches to mode 2. The window side w is the
        // screen width less 40 in landscape, or the screen height less 10 and the ad height in
        // portrait. If orient is neither 0 nor 1, w stays 0 and the window collapses to nothing.
        int w = 0;

        if(GUIScript.orient == 0) w = Screen.width - 40;                                    // landscape
        if(GUIScript.orient == 1) w = Screen.height - 10 - GUIScript.werbe_hoehe;           // portrait

        // Example: w = 984 gives scf of about 0.961, so the name field's offset of 54 becomes
        // about 52 pixels.
        scf = (float)(w / 1024d);
        Debug.Log("scf: " + scf);

        rectHSWin = new Rect((Screen.width-w)/2, GUIScript.werbe_hoehe + 5, w, w);           // rect Highscore

        float rx = rectHSWin.x;
        float ry = rectHSWin.y;

        bmpHG = Resources.Load("gfx/hg_eintrag") as Texture2D;                              // Gfx laden
        bmpDunkel = Resources.Load("gfx/abdunkeln") as Texture2D;

        eintrag_name = string.Empty;                                                        // Name    
        rectEintragName = new Rect(rx + 54*scf, ry + 340*scf, 900*scf, 100*scf);
    
        rectEintragPunkte = new Rect(rx + 200*scf, ry + 235*scf, 600*scf, 83*scf);

        eintrag_punkte = punkte;                                                            // Punkte

        // The checkbox defaults to checked when the key has never been saved.
        if(PlayerPrefs.GetInt("gc_eintrag", 1) == 1)  GameCenterEintrag = true;             // GameCenterEintrag
              else   GameCenterEintrag = false;

        rectHaken = new Rect(rectHSWin.x + 344*scf, rectHSWin.y + 840*scf, 90*scf, 90*scf); // rect Haken


        // A font size is chosen by rounding w/20 up to one of the sizes 16, 20, 24, 32 or 36.
        // Example: w = 600 gives fh = 30, which selects 32 and loads "fonts/fnt_32".
        int fh = w/2/10;                                                                    // Zeilenbreite

        if(fh <= 16) f_size = 16;
        else if(fh <= 20) f_size = 20;
        else if(fh <= 24) f_size = 24;
        else if(fh <= 32) f_size = 32;
        else f_size = 36;

        Debug.Log("f_size: " + f_size + " fh: " + fh + " breite: " + w);

        fnt_hs = Resources.Load("fonts/fnt_" + f_size.ToString()) as Font;                  // Font für Spaltenbreite laden

        // Setting the mode last means OnGUI starts drawing the form only after every rectangle and
        // texture above is ready.
        hs_modus = 2;
    }
    
    // ___________________________________________________

    private void Draw_Eintrag()
    {
        // Draws the entry form: a screen-wide darkening texture, the window background, the
        // heading, the score label and value, and a text field. Screens 480 pixels wide or
        // narrower use the smaller GUIScript fonts.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bmpDunkel);
    
        GUI.DrawTexture(rectHSWin, bmpHG);                                                  // HG-Graphik 

        float rx = rectHSWin.x;
        float ry = rectHSWin.y;

        GUI.contentColor = Color.white;                                                     // 'Glückwunsch'
        GUI.skin.label.alignment = TextAnchor.MiddleCenter;

        if(Screen.width <= 480) GUI.skin.label.font = GUIScript.fnt_20;
            else GUI.skin.label.font = GUIScript.fnt_30;

        GUI.Label(new Rect(rx + 64*scf, ry + 30*scf, 900*scf, 80*scf), utils.LANG("lang_entry_hs"));

        GUI.skin.label.alignment = TextAnchor.MiddleLeft;                                   // 'Punkte'

        if(Screen.width <= 480) GUI.skin.label.font = GUIScript.fnt_10;
            else GUI.skin.label.font = GUIScript.fnt_20;

        GUI.skin.label.alignment = TextAnchor.UpperLeft;

        if(Screen.width <= 480) GUI.skin.label.font = GUIScript.fnt_20;
            else GUI.skin.label.font = GUIScript.fnt_30;

        GUI.Label(new Rect(rx + 160*scf, ry + 235*scf, 600*scf, 120*scf), utils.LANG("lang_score") + ":");

        GUI.contentColor = Color.white;


        if(Screen.width <= 480) GUI.skin.label.font = GUIScript.fnt_20;
            else GUI.skin.label.font = GUIScript.fnt_30;

        GUI.skin.label.alignment = TextAnchor.UpperRight;

        GUI.Label(rectEintragPunkte, eintrag_punkte.ToString());

        GUI.contentColor = Color.white;                                                     // NAME
        GUI.skin.textField.alignment = TextAnchor.MiddleCenter;

        if(Screen.width <= 480) GUI.skin.textField.font = GUIScript.fnt_20;
            else GUI.skin.textField.font = GUIScript.fnt_30;


        // GUI.TextField returns the edited text each frame, so it has to be stored back; input is
        // capped at 30 characters.
        eintrag_name = GUI.TextField(rectEintragName, eintrag_name, 30);                    // Name
    }

    // ___________________________________________________

    private void Event_Eintrag()
    {
        // The hit areas below use the same 1024-unit layout as the drawing, scaled by scf.
        float rx = rectHSWin.x;
        float ry = rectHSWin.y;


        // Each click here flips the checkbox; nothing is saved until the entry is confirmed.
        if(utils.MausRect(new Rect(rx + 306*scf, ry + 755*scf, 405*scf, 250*scf)))          // Klick GC-Eintrag           
        {
            if(GameCenterEintrag)
            {
                GameCenterEintrag = false;
            }
            else
            {
                GameCenterEintrag = true;
            }
        }   
        
        // Declining only closes the form, and the score is discarded.
        if(utils.MausRect(new Rect(rx + 44*scf, ry + 784*scf, 190*scf, 190*scf)))           // Klick NO-Eintrag           
        {
            hs_modus = 0;
        }

        // Confirming closes the form, pauses input for 0.5 s, inserts the score, and then saves
        // the checkbox state so the next form starts with it.
        if(utils.MausRect(new Rect(rx + 784*scf, ry + 784*scf, 190*scf, 190*scf)))          // Klick JA-Eintrag           
        {
            hs_modus = 0;
            GUIScript.Pause(0.5f);

            Make_Eintrag(eintrag_name, eintrag_punkte);                                     // Eintrag in HS-Liste

            if(GameCenterEintrag)                                                           // GAMECENTER Eintrag  
            {
                 PlayerPrefs.SetInt("gc_eintrag", 1);
                 Eintrag_GC(eintrag_punkte); 
            }
            else
            {
                 PlayerPrefs.SetInt("gc_eintrag", 0);
            }
        }
    }

    // ___________________________________________________

    public static void HS_Zeigen()
    {
        // Opens the list view at page 1 after reloading the table from PlayerPrefs, so entries
        // written elsewhere since the last read show up.
        int w = 0;

        HS_Read();
        hs_seite = 1;

        // 100 places at ten rows per page give 10 pages.
        hs_max_seiten = hs_max_plaetze/10;

        if(GUIScript.orient == 0) w = Screen.width - 40;                                    // landscape
        if(GUIScript.orient == 1) w = Screen.height - 10 - GUIScript.werbe_hoehe;           // portrait

        scf = (float)(w / 1024d);
        Debug.Log("scf: " + scf);

        rectHSWin = new Rect((Screen.width-w)/2, GUIScript.werbe_hoehe + 5, w, w);           // rect Highscore

        bmpHG = Resources.Load("gfx/hg_hs") as Texture2D;                                    // Gfx laden
        bmpDunkel = Resources.Load("gfx/abdunkeln") as Texture2D;

        // The row height follows the window size. Example: w = 800 gives fh = 50, f_size = 40, and
        // HS_Draw then uses 40-pixel rows with a 32-point font.
        int fh = w/16;                                                                       // Zeilenbreite Anpassung

        f_size = (int)(fh * 0.8f);

        fnt_hs = Resources.Load("fonts/fnt_100") as Font;                                  // Font für Spaltenbreite laden

        hs_modus = 1;

        // Starts the 0.3 s click block that Update checks.
        GUIScript.next_click_timer = Time.time + 0.3f; 
    }

    // ___________________________________________________

    private void HS_Draw()
    {
        // Draws ten rows of the current page as place number, name and score. The column offsets
        // are fixed pixel values, not scaled by scf, and only the score column follows the window
        // width.
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bmpDunkel);

        int[] ax = new int[4];

        GUI.DrawTexture(rectHSWin, bmpHG);                                                  // HG-Graphik

        float rx = rectHSWin.x;
        float ry = rectHSWin.y;

        GUI.skin.label.font = fnt_hs;                                                       // Gfx für Spaltenbreite !!!
        GUI.skin.label.fontSize = (int)(f_size * 0.8f);

        GUI.skin.label.alignment = TextAnchor.UpperCenter;

        GUI.skin.label.normal.textColor = Color.white;

        ax[0] = 20;                                                                         // Spalte Platz
        ax[1] = 80;                                                                         // Spalte Name
        ax[2] = (int)rectHSWin.width - 120;                                                 // Spalte Punkte

        // Rows start 120 layout units below the window top and are spaced f_size pixels apart.
        float y0 = 120f * scf;
        int   zh = f_size;

        for(int n = 1; n <= 10; n++)
        {
            // Table index for the row. Example: page 3, row 4 gives (3-1)*10 + 4 = 24.
            int m = (hs_seite-1)*10 + n;

            GUI.skin.label.alignment = TextAnchor.MiddleLeft;
            GUI.Label(new Rect(rx + ax[0], ry + y0 + (n-1)*zh, 80f, 40f), m.ToString());

            GUI.Label(new Rect(rx + ax[1], ry + y0 + (n-1)*zh, 340f, 40f), hs_name[m]);

            GUI.skin.label.alignment = TextAnchor.MiddleRight;
            GUI.Label(new Rect(rx + ax[2], ry + y0 + (n-1)*zh, 100f, 40f), hs_punkte[m]);
        }
    }

    // _______________________________________________________

    public static void Event_Draw()
    {
        // Back and forward wrap around: back on page 1 goes to the last page, and forward on the
        // last page goes to page 1.
        float rx = rectHSWin.x;
        float ry = rectHSWin.y;

        if(utils.MausRect(new Rect(rx + 42*scf, ry + 784*scf, 190*scf, 190*scf)))                // Klick <- Zurück           
        {
          if(hs_seite > 1) hs_seite --;  else hs_seite = hs_max_seiten;
        }

        if(utils.MausRect(new Rect(rx + 780*scf, ry + 784*scf, 190*scf, 190*scf)))                // Klick -> Vorwärts          
        {
            if(hs_seite < hs_max_seiten) hs_seite ++;  else hs_seite = 1;
        }

        if(utils.MausRect(new Rect(rx + 278*scf, ry + 784*scf, 190*scf, 190*scf)))                // gc-login           
        {
            Start_GC();                    
        }


        // Closing only clears the mode and pauses input; unlike Escape, it does not call
        // GUIScript.Init_Menu.
        if(utils.MausRect(new Rect(rx + 522*scf, ry + 778*scf, 210*scf, 210*scf)))                // Zurück ins Menü          
        {
            Debug.Log("HS OK!");
            hs_modus = 0;
            GUIScript.Pause(0.5f);
        }
    }

    // _______________________________________________________

    private void Make_Eintrag(string wer, int punkte)
    {
        // Inserts a score into the table and writes the whole table back. platz stays -1 when no
        // place qualifies.
        int platz = -1;

        HS_Read();

        // Scanning from the bottom up leaves platz at the highest place whose slot is empty or
        // whose score is not above the new one. Example: scores 500, 300, empty and a new 300 give
        // platz = 2, so the new score ranks above an equal older one.
        for(int n = hs_max_plaetze; n >= 1; n--)                                            // suche Platz
        {
            if(hs_punkte[n] == string.Empty || punkte >= int.Parse(hs_punkte[n])) platz = n;        
        }

        // If all 100 places hold higher scores, nothing is inserted, but the table is still
        // written back unchanged.
        if(platz >= 1)                                                                      // Eintrag an Platz machen
        {
            Debug.Log("platz: " + platz);

            // Moves places platz..99 down by one; the old place 100 is overwritten and lost.
            for(int n = hs_max_plaetze; n > platz; n--)                                     // schiebe nach unten
            {
                hs_punkte[n] = hs_punkte[n-1];
                hs_datum[n] = hs_datum[n-1];
                hs_name[n] = hs_name[n-1];
            }

            hs_punkte[platz] = punkte.ToString(); 
            hs_name[platz] = wer; 

            // The date is stored as two-digit day, month and year separated by dots.
            string h = DateTime.Now.ToString("dd.MM.yy");
            hs_datum[platz] = h;

            Debug.Log("datum: " + h);
        }
        HS_Write();
    }

    // _______________________________________________________

    private static void HS_Read()
    {
        // Empty names read as "---"; empty score strings mark free places for Make_Eintrag.
        for(int n = 1; n <= hs_max_plaetze; n++)
        {
            hs_name[n]   = PlayerPrefs.GetString("hs_name_" + n, "---");
            hs_datum[n]  = PlayerPrefs.GetString("hs_datum_" + n, string.Empty);
            hs_punkte[n] = PlayerPrefs.GetString("hs_punkte_" + n, string.Empty);
        }
    }

    // _______________________________________________________

    private static void HS_Write()
    {
        // Writes all 100 places, not only the changed ones.
        for(int n = 1; n <= hs_max_plaetze; n++)
        {
            PlayerPrefs.SetString("hs_name_" + n,   hs_name[n]);
            PlayerPrefs.SetString("hs_datum_" + n,  hs_datum[n]);
            PlayerPrefs.SetString("hs_punkte_" + n, hs_punkte[n]); 
        }
    }
    // _______________________________________________________

    public static void HS_Reset()
    {
        Debug.Log("HS_Reset()");
        // Writes defaults straight to PlayerPrefs; the in-memory arrays stay as they are until the
        // next HS_Read.
        for(int n = 1; n <= hs_max_plaetze; n++)
        {
            PlayerPrefs.SetString("hs_name_" + n,   "---");
            PlayerPrefs.SetString("hs_datum_" + n,  string.Empty);
            PlayerPrefs.SetString("hs_punkte_" + n, string.Empty); 
        }
    }
}
