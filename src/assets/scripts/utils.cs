/*
 * Static helpers shared by the game: a key-to-text lookup loaded from a language file, a click
 * test against GUI rectangles, and sound playback gated by a setting kept in PlayerPrefs.
 * Set_Language has to run before LANG returns any text, and Get_Sound before Ambiente or Klang
 * play anything, since both read the static state those calls fill.
 */
using UnityEngine; 
using System;
using System.Collections;
using System.Collections.Generic;

public class utils : MonoBehaviour
{
    public  static bool            sound_an;
    private static AudioSource     audio_ambiente;

    public static string           cur_lang;                     // aktuelle Sprache
    /// <summary>
    /// Parallel arrays of keys and texts, filled from index 1, so at most 999 entries fit.
    /// </summary>
    private static string[]        lang_variable    = new string[1000];
    private static string[]        lang_uebersetzung    = new string[1000];
    private static int             lang_anzahl = 0;

    private static bool             dreh_screen;
    private static float           zoom_faktor = 1f;

    // _____________________________________________

    public static void Set_Language()
    {

        // Any system language other than German falls back to English.
        if(Application.systemLanguage == SystemLanguage.German) cur_lang = "de"; else cur_lang = "en";

        Read_LangFile();
    }

    // _____________________________________________

    public static string LANG(string was)
    {
        // A linear search in which the first matching key wins; an unknown key returns an empty
        // string.
        string antwort = string.Empty;

        for(int n = 1; n <= lang_anzahl; n++)
        {
            if(lang_variable[n] == was)
            {
                antwort = lang_uebersetzung[n];
                break;
            }
        }

        return antwort;
    }

    // _____________________________________________

    private static void Read_LangFile()
    {
        lang_anzahl = 0;

        string path = "_lang/lang_" + cur_lang;
    
        TextAsset asset = Resources.Load(path) as TextAsset;

        // Each line holds a key and its text separated by ';'. Lines of three characters or fewer
        // are skipped, which drops blank lines.
        string[] z = asset.text.Split('\n'); 
        for (int x = 0; x < z.Length; x++)
        {
            if(z[x].Length <= 3) continue;
            
            string[] sp = z[x].Split(';');
            lang_anzahl ++;
            lang_variable[lang_anzahl] = sp[0];
            lang_uebersetzung[lang_anzahl] = sp[1];
        }
    }

    // _____________________________________________

    public static bool MausRect(Rect r)
    {
        float mx = Input.mousePosition.x;
        // Flips y from bottom-origin mouse coordinates to top-origin GUI coordinates. Example: on
        // an 800-pixel-high screen, mouse y 700 becomes 100.
        float my = Mathf.Abs(Input.mousePosition.y - Screen.height);

        if(mx > r.x && mx < r.x + r.width)
        {
            if(my > r.y && my < r.y + r.height) return true;
        }
        return false;
    }

    // _______________________________________________

    public static void Get_Sound()
    {
        // Sound counts as on when the setting has never been saved.
        if(PlayerPrefs.GetInt("sound", 1) == 1)
        {
          sound_an = true;
        }
        else
        {
          sound_an = false;    
        }
    }

    // _______________________________________________

    public static void Set_Sound()
    {
        if(sound_an == true)
        {
        	PlayerPrefs.SetInt("sound", 1); 
            // Only the background loop is muted or restored here; short sounds are blocked by
            // Klang checking sound_an.
            if(audio_ambiente != null) audio_ambiente.volume = 1f;       // sound on
        } 
        else
        {
        	PlayerPrefs.SetInt("sound", 0);
            if(audio_ambiente != null) audio_ambiente.volume = 0f;      // sound off
        }
    }
    
    // _______________________________________________ sound im Hintergrund

    public static void Ambiente(string was)
    {
        if(!sound_an) return;

        AudioClip clip = Resources.Load("sound/" + was) as AudioClip;           // sound laden

        if(clip == null) return;

        // A single background source is reused for every clip, so a new call replaces the running
        // loop; its object keeps the name of the first clip.
        if(audio_ambiente == null)
        {
            GameObject soundaO = new GameObject("ambient_" + was);
            audio_ambiente = soundaO.AddComponent<AudioSource>();      

        }

        audio_ambiente.clip = clip;
        audio_ambiente.loop = true;
        audio_ambiente.Play();
    }

    // _______________________________________________ sound kurz

    public static float Klang(string was)
    {
        if(!sound_an) return 0f;

        AudioClip clip = Resources.Load("sound/" + was) as AudioClip;   // sound laden

        if(clip == null) return 0f;

        // Each short sound gets its own object, which is destroyed once the clip has finished.
        GameObject soundbO = new GameObject("sound_" + was);
        AudioSource sound = soundbO.AddComponent<AudioSource>();         
        sound.clip = clip;
        sound.Play();

        Destroy(soundbO, clip.length);

        // Returns the clip length so a caller can wait for it; 0 when sound is off or the clip is
        // missing.
        return (clip.length);
    }

    // _______________________________________________
    
    public static IEnumerator WaitKlick()       // nach diesem Event 
    {
        yield return new WaitForSeconds(0.3f);
    }
}
