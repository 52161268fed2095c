/*
 * Moves flying insect sprites across the screen, bouncing them off the edges and fading each one
 * in after a random hidden delay. Clicking a visible one during a game hides it for 10 to 19
 * seconds and adds 10 points to PhotoScript.gesamt_punkte. Particles live in the 1-based array
 * t_particle, counted by cnt_particle, and Start creates five of type 1. Movement stops only in
 * snap mode. Drawing and hit-testing also need no menu, no hiscore screen and a running game.
 */
using UnityEngine;

/// <summary>
/// One sprite. The sign of the rect width follows the horizontal direction, and rx and ry are
/// speeds in pixels per second.
/// </summary>
public class c_particle
{
public Texture2D bmp;
public Rect rect;
public float alpha;

/// <summary>
/// The particle is neither drawn nor clickable until Time.time passes this value.
/// </summary>
public float verstecken_timer;

/// <summary>
/// Defaults that New_Particle always overwrites.
/// </summary>
public int rx = -30;
public int ry = -20;
}

// *****************************************************************************
//                                                                    
// *****************************************************************************
public class ParticleScript : MonoBehaviour
{
// ///////////////////////////////////////////////////////////////////////////
void Start()
{
bmpMuecke1 = (Texture2D) Resources.Load("gfx/muecke1");
bmpMuecke2 = (Texture2D) Resources.Load("gfx/muecke2");
bmpBiene   = (Texture2D) Resources.Load("gfx/biene2");


// Creates five particles; index 0 of the 11-slot array is not used.
Init_Particle(1, 5);
}

// ///////////////////////////////////////////////////////////////////////////
void Update()
{
// noch im Windows8 snap modus -> return;
if (Windows8Handler.SNAP == true)
   return;

Update_Particle();

// testen ob klick auf particle (nur wenn sie angezeigt werden)
if (Input.GetKeyDown("mouse 0") == true && hiscore.hs_modus == 0 && GUIScript.menu_modus == 0 && PhotoScript.spiel_laeuft == true)
   {
   int akt_particle = -1;
   
   // When the width is negative, rect.x is the right edge, so the hit rect is shifted left and
   // rebuilt with positive size.
   for (int i = 1; i <= cnt_particle; i++)
     {
     Rect rect = t_particle[i].rect;
     if (rect.width < 0)
        rect.x += rect.width;
        
     // Hidden particles are skipped, and the first hit ends the search.
     if (Time.time > t_particle[i].verstecken_timer && utils.MausRect(new Rect(rect.x, rect.y, Mathf.Abs(rect.width), Mathf.Abs(rect.height))) == true)
        {
        akt_particle = i;
        break;     
        }      
     }
     
   if (akt_particle >= 0)
      {
      Debug.Log("Destroy Particle: " + akt_particle);
      // Integer Random.Range gives 10..19 seconds hidden; alpha goes back to 0 so the particle
      // fades in again.
      t_particle[akt_particle].verstecken_timer = Time.time + Random.Range(10,20);
      t_particle[akt_particle].alpha = 0;
      PhotoScript.gesamt_punkte += 10;
      }
   }
}

// ///////////////////////////////////////////////////////////////////////////
void OnGUI()
{
// noch im Windows8 snap modus -> return;
if (Windows8Handler.SNAP == true)
   return;

// HighScore wird angezeigt -> particle nicht anzeigen
if (hiscore.hs_modus > 0)
   return;

if (GUIScript.menu_modus > 0)
   return;

if (PhotoScript.spiel_laeuft == false)
   return;

GUI.depth = 3;
Draw_Particle();
GUI.depth = 0;
}



// ***********************************************************************************
// ***********************************************************************************
void Init_Particle(int typ, int anzahl)
{
cnt_particle = 0;

for (int i = 1; i <= anzahl; i++)
    New_Particle(typ);
} 

// -----------------------------------------------------------------------------------
void Update_Particle()
{
for (int i = 1; i <= cnt_particle; i++)
    {
    // Speed times frame time, plus per-frame vertical jitter of -1..1 px on screens up to 480 px
    // wide and -2..2 px otherwise.
    t_particle[i].rect.x += t_particle[i].rx * Time.deltaTime;
    t_particle[i].rect.y += t_particle[i].ry * Time.deltaTime;
    
    if (Screen.width <= 480)
       t_particle[i].rect.y += Random.Range(-1, 2);
    else
       t_particle[i].rect.y += Random.Range(-2, 3);
       
    // At each edge the position is clamped and that speed component reversed; the top limit is y =
    // 80, not 0.
    if (t_particle[i].rect.x < 0)
       {
       t_particle[i].rect.x = 0;
       t_particle[i].rx *= -1;
       }
       
    if (t_particle[i].rect.x > Screen.width)
       {
       t_particle[i].rect.x = Screen.width;
       t_particle[i].rx *= -1;
       }
       
    // kleinste höhe 80
    if (t_particle[i].rect.y < 80)
       {
       t_particle[i].rect.y = 80;
       t_particle[i].ry *= -1;
       } 

    if (t_particle[i].rect.y > Screen.height)
       {
       t_particle[i].rect.y = Screen.height;
       t_particle[i].ry *= -1;
       }

    // Width is positive while moving left and negative while moving right.
    if (t_particle[i].rx < 0)
       t_particle[i].rect.width = Mathf.Abs(t_particle[i].rect.width);
    else
       t_particle[i].rect.width = -Mathf.Abs(t_particle[i].rect.width);
    }
}

// ----------------------------------------------------------------------------
void New_Particle(int typ)
{
c_particle p = new c_particle();

switch (typ)
  {
  case 1: p.bmp = bmpMuecke1; break;
  case 2: p.bmp = bmpMuecke2; break;
  case 3: p.bmp = (Texture2D) Resources.Load("gfx/biene");   break;
  case 4: p.bmp = (Texture2D) Resources.Load("gfx/biene2");  break;
  }


// Side of 30..49 px, halved on narrow screens, so 40 becomes 20.
int br = Random.Range(30, 50);
if (Screen.width <= 480)
   br /= 2;
   
int x = Random.Range(0, Screen.width);
int y = Random.Range(80, Screen.height);

p.rect = new Rect(x, y, br, br);
p.alpha = 0.0f;   // einblenden

// Each particle starts moving right at 30..49 px/s and up at 20 px/s, as y decreases; both speeds
// are halved on narrow screens.
p.rx = Random.Range(30, 50); 
p.ry = -20;   

// First appears after 1..4 seconds.
p.verstecken_timer = Time.time + Random.Range(1, 5);

if (Screen.width <= 480)
   {
   p.rx /= 2;  
   p.ry /= 2;  
   }


// Stored 1-based: the first particle goes to index 1.
cnt_particle++; 
t_particle[cnt_particle] = p;
}

// -----------------------------------------------------------------------------------
void Draw_Particle()
{
// Einblenden und Anzeigen
for (int i = 1; i <= cnt_particle; i++)
    {
    if (t_particle[i].bmp != null && Time.time > t_particle[i].verstecken_timer)
       {
       // Alpha rises 0.1 per second, so full opacity takes about 10 seconds.
       if (t_particle[i].alpha < 1.0f)
          t_particle[i].alpha += 0.1f * Time.deltaTime;

       GUI.color = new Color(1.0f, 1.0f, 1.0f, t_particle[i].alpha);
       
       GUI.DrawTexture(t_particle[i].rect, t_particle[i].bmp);
       }
    }
    
// Resets the tint so later GUI draws are not faded.
GUI.color = new Color(1.0f, 1.0f, 1.0f);
}



// ////////////////////////////////////////////////////////////////////////////////
//                                                                    Fliegende Viecher
// ////////////////////////////////////////////////////////////////////////////////    
  private Texture2D bmpMuecke1;
  private Texture2D bmpMuecke2;
  private Texture2D bmpBiene;
  
  
  
  private float timer_particle;


  private float move_timer;
  /// <summary>
  /// Index 0 is not used, so the slots are 1..10.
  /// </summary>
  private c_particle[] t_particle = new c_particle[11];
  private int cnt_particle;
}



// ////////////////////////////////////////////////////////////////////////////////
//                                                                Allgemeine Elemente
// ////////////////////////////////////////////////////////////////////////////////
public class c_element
{
public string datei;  // Datenname
public string dir;    // Verzeichnis
public Texture2D bmp;
public Rect rect;   // x,y,w,h
public bool zeigen;  // anzeigen
public bool fest;    // steht fest
public string name; 

public float alpha;   // transparenz
public float next_event_timer;

public int next_event;
}
