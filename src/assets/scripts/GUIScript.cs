/*
 * Draws the bottom info bar, the small in-game menu button and the full-screen menus (main icon
 * row, new game, options, help) with Unity's immediate-mode GUI, and turns mouse-up and Escape
 * into menu actions. The static menu_modus chooses both what OnGUI draws and which Event_ handler
 * Update calls. The menu Init_ methods therefore build a layout rect and scale factor first and
 * switch menu_modus last. Update ignores input while snap mode, either click-pause timer, the web
 * overlay or the hiscore screen is active. While PhotoScript reports a running game, play time is
 * counted in whole seconds.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using System;

// Spiel Info im unteren Bereich (Punktestand, Level, Bonus, ...)
// Menu Buttons, Sound

// ****************************************************************************
public class GUIScript:MonoBehaviour
{

// ****************************************************************************
// global
// ****************************************************************************    

    public static int orient = 1;    // 0=Portrait, 1=Landscape
    /// <summary>
    /// Vertical offset for the square menus: it is subtracted from their landscape size and added
    /// to their top, so at 0 a menu starts 5 px below the top edge.
    /// </summary>
    public static int werbe_hoehe = 0;
    public string debug_text = "DEBUG...";
    

    
    
// ///////////////////////////////////////////////////////////////////////////    
void Awake()
{
// Awake runs before Start, so the language is already set when Start and Init_Menu build icon file
// names from utils.cur_lang.
utils.Get_Sound();
utils.Set_Language();
Get_Options();
}

// ///////////////////////////////////////////////////////////////////////////
void Start()
{
// diverse Bilder laden
bmpDunkel = (Texture2D) Resources.Load("gfx/abdunkeln");
bmpHaken  = (Texture2D) Resources.Load("gfx/haken");
bmpKreis  = (Texture2D) Resources.Load("gfx/kreis");
bmpMenuLeiste   = (Texture2D) Resources.Load("gfx/menu_leiste");
bmpTickerLeiste = (Texture2D) Resources.Load("gfx/ticker_leiste");

// A 1x1 black texture stretched over the whole screen as the snap-mode backdrop; Apply uploads the
// pixel, and without it SetPixel has no visible effect.
bmpBlanko = new Texture2D(1, 1);
bmpBlanko.SetPixel(0, 0, Color.black);
bmpBlanko.Apply(false);


// The button is a seventh of the screen height and twice as wide, 5 px from the top-right corner;
// on 1280x720 this gives 102x204 at x = 1280 - 5 - 204 = 1071.
int h = Screen.height / 7;
int w = h * 2;
// kleiner Menübutton oben rechts
int x = Screen.width - 5 - w;
rectMenuButton = new Rect(x, 5, w, h);
// One button image per language, picked by the language code.
bmpMenuButton = (Texture2D) Resources.Load("gfx/icon_menu_" + utils.cur_lang);

fnt_30 = (Font) Resources.Load("fonts/fnt_30");
fnt_20 = (Font) Resources.Load("fonts/fnt_20");
fnt_15 = (Font) Resources.Load("fonts/fnt_15");
fnt_10 = (Font) Resources.Load("fonts/fnt_10");

// Needs Screen.height, so it runs here rather than in a field initialiser.
Init_SpielInfo();
}

// ///////////////////////////////////////////////////////////////////////////
void Update()
{

if (Input.GetKeyUp("s"))
   {
   }

// Windows8 snap modus -> return;
if (Windows8Handler.SNAP == true)
   return;
   
// noch im Pausenintervall + return;
if (Time.time < next_click_timer)    
   return;
   
// gui_pause is set by Pause(). Because these checks return early, clicks, Escape and the play-time
// counter below all stop while any of them holds.
if (Time.time < gui_pause)    
   return;
   
// rendafen wird angezeigt -> nichts machen
if (rendafen_www.AKTIV == true)
   return;

// HighScore wird angezeigt -> nichts machen
if (hiscore.hs_modus > 0)
   return;
   
   
   
// The menu switch runs before the button test, so a handler that sets menu_modus to 0 lets the
// button test act on the same click.
if (Input.GetKeyUp ("mouse 0") == true)
   {
   switch (menu_modus)
     {
     case 1:   Event_Menu();   break;   // Menü
     case 2:   Event_Neu();    break;   // Neues Spiel
     case 3:   Event_Option(); break;   // Optionen
     case 5:   Event_Hilfe();  break;   // Hilfe
     }
     
   // Spiel läuft schon -> kleiner Menu Button
   if (utils.MausRect(rectMenuButton) == true && menu_modus == 0)
      Init_Menu();
   }

   
// Escape - Menüs verlassen
if (Input.GetKeyUp(KeyCode.Escape) == true)
  {
  // On the main menu, Escape quits the application; in a sub-menu it goes back to the main menu.
  // Modes 0 and 4 ignore Escape.
  switch (menu_modus)
    {
    case 1:   Application.Quit(); break;   // Menü
    case 2:   menu_modus =  1;    break;   // Neues Spiel
    case 3:   menu_modus = 1;     break;   // Optionen
    case 5:   menu_modus = 1;     break;   // Hilfe
    }
  }


// spielzeit
if (Time.time > spiel_zeit_timer && PhotoScript.spiel_laeuft == true)
   { 
   // Adds one second per tick and re-arms the timer one second ahead, so a frame gap of several
   // seconds still adds only one.
   spiel_zeit++;
   spiel_zeit_timer = Time.time + 1.0f; 
   }
}

// ///////////////////////////////////////////////////////////////////////////
void OnGUI()
{
// rendafen wird angezeigt -> nichts machen
if (rendafen_www.AKTIV == true)
   return;

// snap modus abgestellt/einen view
if (Windows8Handler.SNAP == true)
   {
   // The game is paused while snapped; Init_Menu clears the flag again.
   PhotoScript.pause = true;
   
   GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), bmpBlanko);
   
   // The snap image is a square 80% of the shorter screen side, centred; on 1280x720 it is 576 px
   // at (352, 72).
   if (Screen.width > Screen.height)
      {
      float br = Screen.height * 0.8f;
      GUI.DrawTexture (new Rect((Screen.width-br)/2, (Screen.height-br)/2, br, br), bmpSnap);
      }
   else
      {
      float br = Screen.width * 0.8f;
      GUI.DrawTexture (new Rect((Screen.width-br)/2, (Screen.height-br)/2, br, br), bmpSnap);
      }
     
   return;
   }

// Colour and depth are reset every frame because the draw calls below and PhotoScript change GUI
// state.
GUI.contentColor = Color.white;
GUI.depth = 0;

// Hiscore wird angezeigt -> nichts anzeigen (hs-script)
if (hiscore.hs_modus > 0)
   return;

// The info bar is drawn first, so any open menu paints over it.
Draw_SpielInfo();

// kleiner Menü Button ???
if (menu_modus == 0)
   GUI.DrawTexture (rectMenuButton, bmpMenuButton);


// Suchobjekt/Foto ??? (PhotoScript)
GUI.depth = 2;
// PhotoScript draws its search object and photo with depth 2, and depth returns to 0 before the
// menus are drawn.
PhotoScript.Zeige_Suche();
PhotoScript.Zeige_Foto();
GUI.depth = 0;


// Mode 4 has no case here, so nothing extra is drawn for it.
switch (menu_modus)
  {
  case 1:     Draw_Menu();   break;      // Menü Icons
  case 2:     Draw_Neu();    break;      // Neues Spiel Menü
  case 3:     Draw_Option(); break;      // Optionen
  case 5:     Draw_Hilfe();    break;    // Help
  }
}


   

// *****************************************************************************
//                                                                    Clickpause
// *****************************************************************************    
public static void Pause(float dauer)
{
// Sets an absolute deadline; a second call replaces the first deadline instead of adding to it.
gui_pause = Time.time + dauer;
}



// *****************************************************************************
//                                                                     Tickertext
// *****************************************************************************
void Show_Ticker()
{
// Returns before a new text is chosen, so the ticker timer does not advance outside a game.
if (PhotoScript.spiel_laeuft == false)   // kein ticker wenn spiel nicht läuft
   return;


// neuen text anlegen
if (ticker_text == string.Empty || Time.time > ticker_neu)
   Neuer_Ticker ();
   
// ticker anzeigen
Rect rect = new Rect(0, Screen.height-40, Screen.width, 40);

GUI.DrawTexture(rect, bmpTickerLeiste);
GUI.skin.label.alignment = TextAnchor.MiddleCenter;
GUI.skin.label.normal.textColor = Color.white;
GUI.Label(rect, ticker_text);
}


// ----------------------------------------------------------------------------
void Neuer_Ticker()
{
// Random.Range with int bounds excludes the maximum, so the loop draws from 1..4 until the pick
// differs from the previous one. alt_ticker starts at 0, so the first pick is always accepted.
int i = 1;

bool gefunden = false;
while (gefunden == false)
  {
  i = UnityEngine.Random.Range(1, 5);  
    
  if (i != alt_ticker)
     gefunden = true;
  }


switch (i)
  {
  case 1:    ticker_text = utils.LANG("lang_tick1"); break;
  case 2:    ticker_text = utils.LANG("lang_tick2"); break;
  case 3:    ticker_text = utils.LANG("lang_tick3"); break;
  case 4:    ticker_text = utils.LANG("lang_tick4"); break;
  }

alt_ticker = i;   
// The same text stays for 5 seconds, then Show_Ticker asks for a new one.
ticker_neu = Time.time + 5.0f;
}

   
// *****************************************************************************
//                                                                    SpielInfo
// Level 10 - Gefunden 1/3 - Bonus 10 - Gesamtpunkte 100                                                                   
// *****************************************************************************
void Init_SpielInfo()
{
// The bar is 10% of the screen height, along the bottom; on a 720 px screen it is 72 px high at y
// = 648.
menu_breite = (int) (Screen.height * 0.1f);
   
rectInfoLeiste = new Rect(0, Screen.height-menu_breite, Screen.width, menu_breite);
bmpInfoLeiste = (Texture2D) Resources.Load("gfx/info_leiste");
}

// ----------------------------------------------------------------------------
void Draw_SpielInfo()
{
string text = string.Empty;

// Spiel läuft noch nicht -> kein Text anzeigen
if (PhotoScript.spiel_laeuft == true)
   {
   // The bar reads level, found/total, bonus and score, in that order.
   string info2 = PhotoScript.such_gefunden.ToString() + " / " + PhotoScript.max_suche;
   string info3 = utils.LANG("lang_bonus") + ": " + PhotoScript.bonus_punkte.ToString();
   string info4 = utils.LANG("lang_level") + ": " + PhotoScript.runde.ToString();
   string info5 = utils.LANG("lang_score") + ": " + PhotoScript.gesamt_punkte.ToString();
   text = info4 + "  " + info2 + "  " + info3 + "  " + info5;
   }
else
   text = utils.LANG("lang_newgame");

GUI.skin.label.font = fnt_15;
// The font size is half the bar height, so 36 px for a 72 px bar.
GUI.skin.label.fontSize = (int)(rectInfoLeiste.height * 0.5f);

int pos = 2;
int size = GUI.skin.label.fontSize + 2;

GUI.DrawTexture(rectInfoLeiste, bmpInfoLeiste);
GUI.skin.label.alignment = TextAnchor.MiddleCenter;
// GUI.skin is shared by every label, so black is set for the bar text and white is restored
// afterwards.
GUI.skin.label.normal.textColor = Color.black;
GUI.Label (rectInfoLeiste, text);
GUI.skin.label.normal.textColor = Color.white;
}


// ----------------------------------------------------------------------------
string Get_Spielzeit()
{
// Splits whole seconds into h:mm:ss; 3725 s gives 1:02:05, and hours are not zero-padded.
float t =  spiel_zeit;

int stunden  =  (int)t / 3600;
int minuten  =  ((int)t % 3600) / 60;
int sekunden =  (int)t % 60;

string spielzeit =  stunden + ":" + minuten.ToString("00") + ":" + sekunden.ToString("00");

return spielzeit;
} 


// *****************************************************************************
//                                                                           Menu
// *****************************************************************************
public static void Init_Menu()
{
int px = 0, py = 0, br = 0;
string bmp = string.Empty;
int i = 0;

utils.Klang("menu");

// 10 Pixel bildschirmrand
if (orient == 0)
   {
   px = 10;
   br = Screen.width - px * 2;
   }
   
if (orient == 1)
   {
   px = 10;
   br = Screen.width - px * 2;
   }
   


int mod = 5;
// The icon side is a sixth of the screen height, by integer division; 720 gives 120.
breite_icons = Screen.height / 6;

Debug.Log("breite_icons: " + breite_icons);

// Portrait stacks the icons down the right edge. Landscape centres them in a row 10 px above the
// bottom, with 5 px gaps.
for (i = 0; i < max_icons; i++)
    {
    // Portrait - von oben nach unten
    if (orient == 0)
       {
       px = (int)(Screen.width - 10 - breite_icons);
       py = (int)(10 + i * (breite_icons + mod));
       }
    
    // Landscape - nebeneinander unten
    if (orient == 1)
       {
       // Row width is 7 * 120 + 6 * 5 = 870; on a 1280 px screen the row starts at (1280 - 870) /
       // 2 = 205, and icon i sits at 205 + 125 * i.
       px = (int)((Screen.width - max_icons * (breite_icons + mod) + mod) / 2 + i * (breite_icons + mod));
       py = (int)(Screen.height - 10 - breite_icons);
       }
       
    rectIcon[i] = new Rect(px, py, breite_icons, breite_icons);
    
    // The icon index order here must match the action order in Event_Menu.
    switch (i)
      { 
      case 0: bmp = "icon_neu_"    + utils.cur_lang; break;
      case 1: bmp = "icon_option_" + utils.cur_lang; break;
      case 2: bmp = "icon_hs";                       break;
      case 3: bmp ="icon_frage";                     break;
      case 4: bmp = "icon_back_" + utils.cur_lang;   break;
      case 5: bmp = "icon_games_" + utils.cur_lang;  break;
      case 6: bmp = "icon_exit_" + utils.cur_lang;   break;
      }
      
    bmpIcon[i] = (Texture2D) Resources.Load("gfx/" + bmp);   
    }
  

// Opening the menu clears the pause flag set by snap mode.
PhotoScript.pause = false;   

utils.Klang("menu");    
menu_modus = 1;   
}

// ----------------------------------------------------------------------------
void Draw_Menu()
{
// The strip is icon height plus 20 px at the screen bottom, matching the landscape row.
GUI.DrawTexture(new Rect(0, Screen.height - breite_icons - 20, Screen.width, breite_icons + 20), bmpMenuLeiste);

for (int i = 0; i < max_icons; i++)
    GUI.DrawTexture(rectIcon[i], bmpIcon[i]);
}

// ----------------------------------------------------------------------------
void Event_Menu()
{
// Stays -1 when no icon is hit; if icons overlapped, the highest index would win.
int akt_icon = -1;

for (int i = 0; i < max_icons; i++)
    {
    if (utils.MausRect(rectIcon[i]) == true)
       akt_icon = i; 
    }

if (akt_icon >= 0)
   {
   Debug.Log("akt_icon: " + akt_icon);
   
   switch (akt_icon)
      {
      case 0: Init_Neu(); break;             // neues Spiel
      case 1: Init_Option(); break;          // optionen
      case 2: hiscore.HS_Zeigen(); break;    // hiscore
      case 3: Init_Hilfe();  break;          // hilfe
      case 4: menu_modus = 0; break;         // menu verlassen
      case 5: rendafen_www.Open();           break;   // Weitere Spiele
      case 6: Application.Quit(); break;  // programm beenden
      }
   }
}

   
   
// *****************************************************************************
//                                                                       NeuesSpiel
// *****************************************************************************
void Init_Neu()
{
int br = 0;

bmpMenu = (Texture2D) Resources.Load("gfx/hg_neu_" + utils.cur_lang);

   
// quadratisches Menu (Portrait/Landscape)
if (orient == 0)
   br = Screen.width - 40;
   
// Landscape uses the screen height minus the ad offset and 10 px, so the square fits with 5 px
// above and below. Portrait uses the width minus 40.
if (orient == 1)
   br = Screen.height - 10 - GUIScript.werbe_hoehe;
   
rectMenu = new Rect((Screen.width-br)/2, 5 + GUIScript.werbe_hoehe, br, br);
// scf maps 1024-pixel artwork coordinates to the screen. For br = 710, scf is about 0.693, so an
// art x of 158 becomes about 110 px.
scf = (float) (br / 1024.0);

menu_modus = 2;
}

// ----------------------------------------------------------------------------
void Draw_Neu()
{
GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), bmpDunkel);
GUI.DrawTexture (rectMenu, bmpMenu);
}

// ----------------------------------------------------------------------------
void Event_Neu()
{
// Hit areas are in artwork space: three stacked 712x185 buttons at y 110, 320 and 530 start
// difficulty 1 to 3, and a 190 px square at the lower left goes back.
float mx = rectMenu.x;
float my = rectMenu.y;

// Start einfach
if (utils.MausRect(new Rect(mx + 158*scf, my + 110*scf, 712*scf, 185*scf)) == true)
   Start_Spiel(1);
   
// Start mittel
if (utils.MausRect(new Rect(mx + 158*scf, my + 320*scf, 712*scf, 185*scf)) == true)
   Start_Spiel(2);
    
// Start schwer
if (utils.MausRect(new Rect(mx + 158*scf, my + 530*scf, 712*scf, 185*scf)) == true)
   Start_Spiel(3);
   
// zurück
if (utils.MausRect(new Rect(mx + 45*scf, my + 785*scf, 190*scf, 190*scf)) == true)
   menu_modus = 1;
}

// ----------------------------------------------------------------------------
void Start_Spiel(int modus)
{
// menu_modus is cleared and the play time reset before PhotoScript starts, so the first frame of
// the game shows no menu and starts from 0 seconds.
menu_modus = 0;
utils.Klang("neu");
spiel_zeit = 0.0f;
PhotoScript.Starte_Spiel(modus);
}


// *****************************************************************************
//                                                                     Optionen
// *****************************************************************************
void Init_Option()
{
int br = 0;

bmpMenu = (Texture2D) Resources.Load("gfx/hg_option_" + utils.cur_lang);

   
// quadratisches Menu (Portrait/Landscape)
if (orient == 0)
   br = Screen.width - 40;
   
if (orient == 1)
   br = Screen.height - 10 - GUIScript.werbe_hoehe;
   
rectMenu = new Rect((Screen.width-br)/2, 5 + GUIScript.werbe_hoehe, br, br);
scf = (float) (br / 1024.0);

menu_modus = 3;
}

// ----------------------------------------------------------------------------
void Draw_Option()
{
float mx = rectMenu.x;
float my = rectMenu.y;

GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), bmpDunkel);
GUI.DrawTexture (rectMenu, bmpMenu);

// Soundhaken
if (utils.sound_an)
   GUI.DrawTexture (new Rect(mx + 394*scf, my + 269*scf, 89*scf, 89*scf), bmpHaken);
}

// ----------------------------------------------------------------------------
void Event_Option()
{
// The back button calls Set_Options, which only returns to the main menu. The sound hit area uses
// the same rect as the tick in Draw_Option, so both must change together.
float mx = rectMenu.x;
float my = rectMenu.y;

// zurück
if (utils.MausRect(new Rect(mx + 416*scf, my + 785*scf, 190*scf, 190*scf)) == true)
   Set_Options();

// Sound
if (utils.MausRect(new Rect(mx + 394*scf, my + 269*scf, 89*scf, 89*scf)) == true)
   {
   // Toggles the flag, and Set_Sound then stores it.
   if (utils.sound_an)
      utils.sound_an = false;
   else
      utils.sound_an = true;
   utils.Set_Sound();   
   }


// Hiscore zurücksetzen
if (utils.MausRect(new Rect(mx + 617*scf, my + 481*scf, 673*scf, 153*scf)) == true)
   {
   // The hiscore reset runs with no confirmation step.
   hiscore.HS_Reset();
   }
}    

// ----------------------------------------------------------------------------
// Optionen einlesen
// ----------------------------------------------------------------------------
void Get_Options()
{
// Anzeigen von Tickertext
if (PlayerPrefs.GetInt("option_ticker", 1) == 1)
   ticker_an = true;
else
   ticker_an = false;


// Missing keys give defaults: the ticker is on and anim_figur is 1.
anim_figur = PlayerPrefs.GetInt("anim_figur", 1);
}

// ----------------------------------------------------------------------------
void Set_Options()
{
menu_modus = 1;
}


// *****************************************************************************
//                                                                        SaveLoad
// *****************************************************************************
void Init_SaveLoad()
{
int br = 0;

// This image has no language suffix, and the square is centred vertically, unlike the other menus.
bmpMenu = (Texture2D) Resources.Load("gfx/hg_save");

   
// quadratisches Menu (Portrait/Landscape)
if (orient == 0)
   br = Screen.width - 40;
   
if (orient == 1)
   br = Screen.height - 40;
   
rectMenu = new Rect((Screen.width-br)/2, (Screen.height-br)/2, br, br);
scf = (float) (br / 1024.0);

// Slot names are read before the first draw so the labels are filled.
Get_Dateien();

menu_modus = 4;
}

// ----------------------------------------------------------------------------
void Draw_SaveLoad()
{
float mx = rectMenu.x;
float my = rectMenu.y;

GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), bmpDunkel);
GUI.DrawTexture (rectMenu, bmpMenu);

GUI.skin.label.alignment = TextAnchor.MiddleCenter;
GUI.skin.label.normal.textColor = Color.white;

// 480 x 320 Iphone4
if (Screen.width <= 480)
   GUI.skin.label.font = fnt_15;
else
   GUI.skin.label.font = fnt_30;

// Slots use indices 1..4, and rows are 163 artwork pixels apart; the slot 3 name label sits at art
// y 110 + 2 * 163 = 436.
for (int i = 1; i <= 4; i++)
  {
  GUI.skin.label.normal.textColor = Color.black;
  GUI.Label(new Rect(mx + 327*scf, my + (110 + (i-1) * 163)*scf, 380*scf, 145*scf), save_datei[i]);
  
  GUI.skin.label.normal.textColor = Color.white;
  GUI.Label(new Rect(mx + (60)*scf, my + (137 + (i-1)*163)*scf, 238*scf, 105*scf), utils.LANG("lang_save"));
  GUI.Label(new Rect(mx + (736)*scf, my + (137 + (i-1)*163)*scf, 238*scf, 105*scf), utils.LANG("lang_load"));
  }

GUI.skin.label.normal.textColor = Color.black;
GUI.Label(new Rect(mx + 89*scf, my + 816*scf, 612*scf, 113*scf), utils.LANG("lang_saveload"));
}

// ----------------------------------------------------------------------------
void Event_SaveLoad()
{
float mx = rectMenu.x;
float my = rectMenu.y;

for (int i = 1; i <= 4; i++)
  {
  // save
  if (utils.MausRect(new Rect(mx + (60)*scf, my + (137 + (i-1)*163)*scf, 238*scf, 105*scf)) == true)
     {
     Debug.Log("Speichern Slot: " + i);
     Get_Dateien();
     }
     
  // laden
  if (utils.MausRect(new Rect(mx + (736)*scf, my + (137 + (i-1)*163)*scf, 238*scf, 105*scf)) == true)
      {
      Debug.Log("Load Slot: " + i);
      }
  }
  
  
// zurück
if (utils.MausRect(new Rect(mx + 780*scf, my + 785*scf, 190*scf, 190*scf)) == true)
   menu_modus = 1;
}

// ----------------------------------------------------------------------------
// Savenamen einlesen
// ----------------------------------------------------------------------------
void Get_Dateien()
{
for (int i = 1; i <= 4; i++)
    {
    // A slot with no saved name shows the localised empty text.
    save_datei[i] = PlayerPrefs.GetString("save_name_" + i, utils.LANG("lang_empty"));
    }

}


// *****************************************************************************
//                                                                          Hilfe
// *****************************************************************************
void Init_Hilfe()
{
int br = 0;

bmpMenu = (Texture2D) Resources.Load("gfx/hg_hilfe_" + utils.cur_lang);

   
// quadratisches Menu (Portrait/Landscape)
if (orient == 0)
   br = Screen.width - 40;
   
if (orient == 1)
   br = Screen.height - 10 - GUIScript.werbe_hoehe;
   
rectMenu = new Rect((Screen.width-br)/2, 5 + GUIScript.werbe_hoehe, br, br);
scf = (float) (br / 1024.0);

menu_modus = 5;
}

// ----------------------------------------------------------------------------
void Draw_Hilfe()
{
GUI.DrawTexture (new Rect(0, 0, Screen.width, Screen.height), bmpDunkel);
GUI.DrawTexture (rectMenu, bmpMenu);
}

// ----------------------------------------------------------------------------
void Event_Hilfe()
{
float mx = rectMenu.x;
float my = rectMenu.y;

// zurück
if (utils.MausRect(new Rect(mx + 780*scf, my + 785*scf, 190*scf, 190*scf)) == true)
   menu_modus = 1;
}

// ****************************************************************************
// global
// ****************************************************************************    
private string[] save_datei = new string[6];
private string[] load_datei = new string[6];
private int anim_figur = 1;    // 1 Huepf / 2 Huepf1 / 3 Huepf2

/// <summary>
/// Static because the static Init_Menu sets it.
/// </summary>
private static float breite_icons;
  /// <summary>
  /// Sizes both icon arrays; Init_Menu has one image case for each index 0..6.
  /// </summary>
  private static int max_icons = 7;
  private static Texture2D[] bmpIcon = new Texture2D[max_icons];
  private static Rect[] rectIcon = new Rect[max_icons];
  
  
/// <summary>
/// Each Init_ menu method sets scf from its square side, and the matching Draw_ and Event_ methods
/// read it.
/// </summary>
private float scf;   // Skalierungsfaktor für GUI









// ****************************************************************************
// Ticker
// ****************************************************************************    
private bool ticker_an = true;
private Texture2D bmpDunkel;
private Texture2D bmpHaken;
private Texture2D bmpKreis;
private Texture2D bmpMenu;
private Rect rectMenu;
private int level_seite = 0;   // 0..3
private Rect rectMenuButton;   // kleiner Menübutton im Spiel
private Texture2D bmpMenuButton;


  private int stein_seite = 0;
  private int bg_seite = 0;
  private int option_seite = 1;
  private int hilfe_seite = 0;
  private Rect rectHakenSound;
  
  private int menu_breite;
  


private Texture2D bmpHilfe;
private Rect rectHilfe;

private Texture2D bmpLevel;
private Texture2D bmpDesign;  // imgDesign hintergrund bg
private Texture2D bmpBG; 
private Texture2D bmpMenuLeiste;
private Texture2D bmpTickerLeiste;
private string ticker_text = string.Empty;
private float ticker_neu = 0.0f;
private int alt_ticker = 0;

public float start_zeit = 0; 
/// <summary>
/// Whole seconds of play, reset by Start_Spiel.
/// </summary>
public float spiel_zeit = 0.0f;    
private float spiel_zeit_timer = 0.0f; 

// Spielinfo
private Rect rectInfoLeiste;
private Texture2D bmpInfoLeiste;
private Font fntInfo;

public static Font fnt_30;
public static Font fnt_20;
public static Font fnt_15;
public static Font fnt_10;

private Texture2D bmpBlanko;


/// <summary>
/// Public and not loaded in Start, so it must be assigned on the component.
/// </summary>
public Texture2D bmpSnap;


/// <summary>
/// Static, so other scripts can set it to hold off the next click.
/// </summary>
public static float next_click_timer;   // nach Klick ist kurz Pause

// 1 = Menu
// 2 = Neu
// 3 = Option
// 4 = SaveLoad
// 5 = Hilfe
public static int menu_modus = 0;


/// <summary>
/// Deadline set by Pause(); Update ignores input until Time.time passes it.
/// </summary>
private static float gui_pause = 0.0f;

}
