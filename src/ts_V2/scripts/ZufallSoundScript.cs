/*
 * Plays a clip chosen at random from snd_datei, the first about 2 s after start and each later one
 * 5 to 10 s after the length returned by utils.Klang for the previous clip. While a menu or
 * high-score screen is up, it skips playback and rechecks every 3 s. It does nothing while SNAP is
 * set.
 */
using UnityEngine;

public class ZufallSoundScript : MonoBehaviour
{
	static string[] snd_datei = new string[] { "cow", "hund5", "hund11", "katze3", "katze4", "katze7", "kids", "pferd1", "pferd3", "pferd15" };
	static float next_sound_timer;
	// Use this for initialization
	void Start()
	{
		next_sound_timer = Time.time + 2f;
	}
	
	// Update is called once per frame
	void Update()
	{
		if (Windows8Handler.SNAP) {
			return;
		}

		if (Time.time > next_sound_timer)
		{
			Update_Sound();
		}
	}

	void Update_Sound()
	{
		if (GUIScript.menu_modus > 0 || hiscore.hs_modus > 0)
		{
			next_sound_timer = Time.time + 3f;
			return;
		}

		Debug.Log("Neuer Sound");
		int pos = UnityEngine.Random.Range(0, snd_datei.Length);
		float len = utils.Klang(snd_datei[pos]);
		next_sound_timer = Time.time + len + UnityEngine.Random.Range(5f, 10f);
	}
}
