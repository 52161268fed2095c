/*
 * Runs a timed search game over a layered picture. Each round loads one level's image pieces into
 * te, builds the search targets from the pieces not marked fixed, and shows one target's
 * silhouette. Update turns mouse clicks into a list of hit piece indices for Klick_Obj, which
 * awards the draining bonus, flashes a photo and picks the next target through Change_Suche.
 * Change_Suche ends the round once enough targets are found, and Neue_Runde then loads the next
 * shuffled level until the round limit ends the game. All state is static, so the public static
 * Zeige_Suche and Zeige_Foto draw from the same fields.
 */
using UnityEngine;

public class PhotoScript : MonoBehaviour
{
	/// <summary>
	/// One entry of such_element: the silhouette texture, the piece file and name it stands for,
	/// and whether it has been found this round.
	/// </summary>
	public class c_such
	{
		public Texture2D bmp;
		public bool gefunden;
		public string datei;
		public string name;
	}

	public static bool pause = false;
	/// <summary>
	/// te and such_element are filled from index 1 and index 0 stays empty; te_cnt and such_cnt
	/// hold the highest filled index.
	/// </summary>
	public static c_element[] te = new c_element[100];
	static int te_cnt = 0;
	public static c_such[] such_element = new c_such[100];
	static int such_cnt = 0;
	/// <summary>
	/// timer_obj limits Update_Obj to one step per 0.1 s, so a piece's alpha moves by 0.1 at most
	/// ten times a second.
	/// </summary>
	static float timer_obj;
	public static int such_zeiger;
	/// <summary>
	/// In modes 2 and 3 this is the time at which the target switches on its own if it has not been
	/// found yet.
	/// </summary>
	static float change_such_timer;
	public static int such_gefunden = 0;
	static Rect rectSuche;
	static Texture2D bmpDia;
	static Rect rectDia;
	static float scx, scy;
	static int such_anzahl = 4;
	static Rect rectFoto;
	static Texture2D bmpFoto;
	static float foto_timer;
	static float alphaFoto = 0f;
	static int foto_dreh;
	static int foto_punkte;
	static Font fntFoto;
	static Rect rectFotoPunkte;
	/// <summary>
	/// Keeps Change_Suche from starting another round within 5 s of the previous one.
	/// </summary>
	static float warte_timer;
	public static int gesamt_punkte;
	public static bool spiel_laeuft = true;
	static bool isLoading = true;
	public static int runde;
	static int level_vorhanden = 5;
	/// <summary>
	/// Holds the levels 1..level_vorhanden in shuffled order at indices 1..level_vorhanden, so the
	/// array is one longer than the level count.
	/// </summary>
	static int[] zufall_runde = new int[level_vorhanden + 1];
	static int max_runden;
	public static int max_suche;
	/// <summary>
	/// Game mode 1, 2 or 3. Higher modes start with a larger bonus that drains faster and switch
	/// targets on their own, and mode 3 also fades pieces in and out.
	/// </summary>
	static int akt_modus = 1;
	/// <summary>
	/// Points the next correct click earns. The value is reset per mode after every find and at
	/// every round start, and Update drains it by one per tick.
	/// </summary>
	public static int bonus_punkte;
	static float timer_bonus;

	void Awake()
	{
	}
	void Start()
	{
		// Scale factors from a 1024×768 reference layout to the screen; level coordinates and the
		// search panel are given in reference units.
		scx = Screen.width / 1024f;
		scy = Screen.height / 768f;

		if (Screen.width <= 480)
		{
			fntFoto = Resources.Load("fonts/fnt_50") as Font;
		}
		else
		{
			fntFoto = Resources.Load("fonts/fnt_100") as Font;
		}

		// Resumes the mode of the last game, with 1 as the default; Starte_Spiel stores the mode
		// under this key.
		int last_modus = PlayerPrefs.GetInt("last_modus", 1);

		Starte_Spiel(last_modus);
	}

	void Update()
	{
		// No input or game logic runs while SNAP is set, a menu is open or the game has ended.
		if (Windows8Handler.SNAP) {
			return;
		}

		if (GUIScript.menu_modus > 0)
			return;
		if (!spiel_laeuft)
			return;

		// Escape toggles pause. While paused, everything below is skipped, including clicks and
		// the bonus drain.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (pause)
			{
				pause = false;
			}
			else
			{
				pause = true;
			}
		}

		if (pause)
			return;

		// Collects every shown, non-fixed piece under the cursor as "i;", e.g. "3;7;", so all
		// overlapping pieces are offered to Klick_Obj.
		if (Input.GetKeyDown("mouse 0"))
		{
			string auswahl = string.Empty;
			for (int i = 1; i < te_cnt; i++)
			{
				if (utils.MausRect(te[i].rect) && te[i].zeigen && te[i].fest == false)
				{
					auswahl = auswahl + i + ";";
				}
			}
			if (auswahl != string.Empty)
			{
				Klick_Obj(auswahl);
			}
		}


		if (Time.time > timer_obj)
		{
			// Only mode 3 fades pieces; in modes 1 and 2 they keep their alpha.
			if (akt_modus == 3)
				Update_Obj();
			timer_obj = Time.time + 0.1f;
		}

		float time_n_up = 0f;
		if (Time.time > timer_bonus)
		{
			// Drain example: mode 1 ticks every 0.5 s, so 100 points fall to 60 after 20 s. Mode 3
			// ticks every 0.1 s and empties 500 in 50 s. The value never drops below 0.
			bonus_punkte--;
			if (bonus_punkte < 0)
				bonus_punkte = 0;

			switch (akt_modus)
			{
			case 1:
				time_n_up = 0.5f;
				break;
			case 2:
				time_n_up = 0.3f;
				break;
			case 3:
				time_n_up = 0.1f;
				break;
			}
			timer_bonus = Time.time + time_n_up;
		}

		// While the photo is up, Change_Suche(false) returns without moving change_such_timer, so
		// the switch is retried every frame until the photo ends.
		if (Time.time > change_such_timer)
		{
			if (akt_modus >= 2)
				Change_Suche(false);
		}

		// The "t" key ends the game at once and submits the current score.
		if (Input.GetKeyDown("t"))
			Spiel_Fertig();
	}

	void OnGUI()
	{
		if (Windows8Handler.SNAP) {
			return;
		}

		GUI.depth = 10;
		// Draws from the highest index down, so lower-indexed pieces are painted last and appear
		// on top. Fixed pieces ignore their alpha and are always opaque.
		for (int i = te_cnt; i > 0; i--)
		{
			if (te[i].bmp != null && te[i].zeigen == true)
			{
				if (te[i].fest == false)
				{
					GUI.color = new Color(1f, 1f, 1f, te[i].alpha);
				}
				else
				{
					GUI.color = new Color(1f, 1f, 1f, 1f);
				}
				GUI.DrawTexture(te[i].rect, te[i].bmp);
			}
		}

		/// Pause:
		if (pause)
		{
			// The font size pulses between 0.5 and 1.5 times 80 reference points, and the label is
			// rotated by -45° about the screen centre.
			float scale = Mathf.Abs(Mathf.Sin(Time.time * 5f)) + 0.5f;
			GUI.skin.label.fontSize = (int)(80f * scale * scy);
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.normal.textColor = Color.yellow;

			Vector2 pivot = new Vector2(Screen.width / 2, Screen.height / 2);
			GUIUtility.RotateAroundPivot(-45, pivot);

			GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "PAUSE");
		}

		GUI.matrix = Matrix4x4.identity; // Rotation zurücksetzen
	}

	static void Spiel_Fertig()
	{
		// This guard hands the score to hiscore only once, even if both the "t" key and the last
		// round end the game.
		if (spiel_laeuft == true)
		{
			Debug.Log("*** Spiel_Fertig()");
			spiel_laeuft = false;
			hiscore.Init_Eintrag(gesamt_punkte);
		}
	}

	/// <summary>
	/// Shuffles the level order with 50 random swaps of positions 1..level_vorhanden, then plays
	/// the first max_runden entries. Init_Level must run before Init_Suche, because Init_Suche
	/// builds its targets from te. isLoading hides the search panel while the arrays are rebuilt.
	/// </summary>
	public static void Starte_Spiel(int modus)
	{
		akt_modus = modus;
		PlayerPrefs.SetInt("last_modus", akt_modus);

		isLoading = true;
		for (int i = 1; i <= level_vorhanden; i++)
		{
			zufall_runde[i] = i;
		}
		for (int k = 1; k <= 50; k++)
		{
			int r1 = UnityEngine.Random.Range(1, level_vorhanden + 1);
			int r2 = UnityEngine.Random.Range(1, level_vorhanden + 1);
			int temp = zufall_runde[r1];
			zufall_runde[r1] = zufall_runde[r2];
			zufall_runde[r2] = temp;
		}

		runde = 1;
		max_runden = 3;
		// max_suche is reset for every game because Init_Suche may lower it to the number of
		// available targets.
		max_suche = 6;

		Init_Level(zufall_runde[runde]);
		Init_Suche();
		gesamt_punkte = 0;
		such_gefunden = 0;

		switch (akt_modus)
		{
		case 1:
			bonus_punkte = 100;
			break;
		case 2:
			bonus_punkte = 300;
			break;
		case 3:
			bonus_punkte = 500;
			break;
		}

		spiel_laeuft = true;

		Resources.UnloadUnusedAssets();
		isLoading = false;
	}
	/// <summary>
	/// Advances runde. The call after round 3 leaves runde at 4 and ends the game instead of
	/// loading a level. gesamt_punkte carries over between rounds.
	/// </summary>
	static void Neue_Runde()
	{
		Debug.Log("*** Neue_Runde()");

		isLoading = true;

		runde++;

		if (runde > max_runden)
		{
			Spiel_Fertig();
		}
		else
		{
			Init_Level(zufall_runde[runde]);
			Init_Suche();
			such_gefunden = 0;

			switch (akt_modus)
			{
			case 1:
				bonus_punkte = 100;
				break;
			case 2:
				bonus_punkte = 300;
				break;
			case 3:
				bonus_punkte = 500;
				break;
			}
		}

		Resources.UnloadUnusedAssets();
		isLoading = false;
	}

	/// <summary>
	/// A per-piece state machine: next_event 1 fades the piece in and 2 fades it out, by 0.1 per
	/// call. When a piece's timer expires, its state flips (any other value becomes 2) and it waits
	/// 2 s plus a random delay.
	/// </summary>
	void Update_Obj()
	{
		float time_n_up = 0.1f;
		for (int i = 1; i < te_cnt; i++)
		{
			if (Time.time > te[i].next_event_timer)
			{
				if (te[i].next_event == 1)
					te[i].next_event = 2;
				else if (te[i].next_event == 2)
					te[i].next_event = 1;
				else
					te[i].next_event = 2;

				switch (te[i].next_event)
				{
				case 1:
					// The integer Random.Range excludes its upper bound, so a visible phase lasts
					// 12–21 s. Range(2, 3) always yields 2, so a hidden phase lasts 4 s.
					time_n_up = UnityEngine.Random.Range(10, 20);
					break;
				case 2:
					time_n_up = UnityEngine.Random.Range(2, 3);
					break;
				}

				te[i].next_event_timer = Time.time + 2f + time_n_up;
			}

			switch (te[i].next_event)
			{
			case 1:
				if (te[i].alpha < 1f)
				{
					te[i].alpha = te[i].alpha + 0.1f;
				}
				break;
			case 2:
				if (te[i].alpha > 0f)
				{
					te[i].alpha = te[i].alpha - 0.1f;
				}
				break;
			}
		}
	}

	/// <summary>
	/// Ignored during the 1 s the photo shows. Takes the first listed index whose piece has the
	/// current target's name and is at least 60% visible, so a mostly faded piece in mode 3 cannot
	/// be claimed.
	/// </summary>
	static void Klick_Obj(string auswahl_string)
	{
		if (Time.time < foto_timer) {
			return;
		}

		Debug.Log("auswahl_string: " + auswahl_string);
		string[] auswahl = auswahl_string.Split(';');
		bool gefunden = false;

		for (int i = 0; i < auswahl.Length; i++)
		{
			Debug.Log("auswahl: " + auswahl[i]);

			// The trailing ';' leaves an empty last entry, which is skipped here.
			if (auswahl[i] == string.Empty)
				continue;

			int pos = int.Parse(auswahl[i]);
			if (such_element[such_zeiger].name == te[pos].name && te[pos].alpha >= 0.6f)
			{
				such_element[such_zeiger].gefunden = true;
				Debug.Log("Foto_Zeigen: " + te[pos].name);
				// Sets the found piece to fade out; this only takes effect in mode 3, where
				// Update_Obj runs.
				te[pos].next_event = 2;
				te[pos].next_event_timer = Time.time + 2f + UnityEngine.Random.Range(1f, 5f);
				gesamt_punkte = gesamt_punkte + bonus_punkte;
				// Init_Foto copies bonus_punkte for the photo label. It must run before the bonus
				// is reset below, or the label would show the fresh bonus instead of the points
				// just earned.
				Init_Foto(te[pos].name);
				if (such_gefunden < such_cnt)
				{
					such_gefunden++;
				}

				switch (akt_modus)
				{
				case 1:
					bonus_punkte = 100;
					break;
				case 2:
					bonus_punkte = 300;
					break;
				case 3:
					bonus_punkte = 500;
					break;
				}

				gefunden = true;

				// true bypasses the photo wait, since Init_Foto has just set foto_timer.
				Change_Suche(true);

				break;
			}
		}
		if (!gefunden)
		{
			// A click that hits no matching piece only plays a sound; no points are lost.
			utils.Klang("caw");
		}
	}

	static void Init_Foto(string was)
	{
		// The photo is a centred square of the screen height minus 50: on 1024×768 it is 718 px at
		// x 153, y 25. The tilt from Random.Range(-10, 10) is -10 to 9 degrees, and the photo
		// shows for 1 s.
		int size = UnityEngine.Screen.height - 50;
		rectFoto = new Rect((Screen.width - size) / 2, (Screen.height - size) / 2, size, size);
		rectFotoPunkte = rectFoto;

		utils.Klang("foto");

		bmpFoto = Resources.Load("fotos/" + was) as Texture2D;
		alphaFoto = 0f;
		foto_dreh = UnityEngine.Random.Range(-10, 10);
		foto_punkte = bonus_punkte;
		foto_timer = Time.time + 1f;
	}
	public static void Zeige_Foto()
	{
		// Saving and restoring GUI.matrix undoes the tilt for everything drawn afterwards.
		Matrix4x4 save = GUI.matrix;
		if (Time.time < foto_timer)
		{
			// Alpha rises by 1.1 per second, so it reaches full just before the 1 s display ends.
			if (alphaFoto < 1f)
				alphaFoto += 1.1f * Time.deltaTime;

			GUI.color = new Color(1f, 1f, 1f, alphaFoto);
			Vector2 pivot = new Vector2(Screen.width / 2, Screen.height / 2);
			GUIUtility.RotateAroundPivot(foto_dreh, pivot);

			GUI.DrawTexture(rectFoto, bmpFoto);

			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.skin.label.font = fntFoto;
			GUI.skin.label.fontSize = (int)(rectFoto.height * 0.2f);
			// The format "+ 0" renders 87 as "+ 87".
			GUI.Label(rectFotoPunkte, foto_punkte.ToString("+ 0"));
		}
		GUI.color = new Color(1f, 1f, 1f, 1f);
		GUI.matrix = save; // Rotation zurücksetzen
	}

	/// <summary>
	/// Counts the unfound targets and ends the round when at most such_cnt - max_suche remain. With
	/// 10 targets and max_suche 6, the round ends after the sixth find. With 4 targets, max_suche
	/// is clamped to 4, so all of them must be found.
	/// </summary>
	static void Change_Suche(bool unbedingt)
	{
		if (Time.time < foto_timer && !unbedingt)
		{
			// Wartet eine feste Zeit vor Foto ...
			return;
		}

		int oks = 0;
		int restnr = 0;
		for (int i = 1; i <= such_cnt; i++)
		{
			if (such_element[i].gefunden == false)
			{
				oks++;
				restnr = i;
			}
		}
		if (oks <= (such_cnt - max_suche) && Time.time > warte_timer)
		{
			warte_timer = Time.time + 5f;

			// zu wenig neue, dann Runde neu:
			Neue_Runde();
			return;
		}

		Debug.Log("anzahl rest_such_objekte: " + oks);

		// With several targets left, it redraws until it hits an unfound one; with one left, it
		// takes restnr directly.
		if (oks > 1)
		{
			bool ok = false;
			while (ok == false)
			{
				such_zeiger = UnityEngine.Random.Range(1, such_cnt + 1);
				if (such_element[such_zeiger].gefunden == false)
				{
					ok = true;
				}
			}
		}
		else
		{
			such_zeiger = restnr;
		}

		// Makes the new target's piece fully visible and holds it in the fade-in state for 10 s,
		// so in mode 3 it is not faded out right after selection.
		for (int i = 1; i < te_cnt; i++)
		{
			if (such_element[such_zeiger].datei == te[i].datei)
			{
				te[i].alpha = 1f;
				te[i].next_event = 1;
				te[i].next_event_timer = Time.time + 10f;
				Debug.Log("suche: " + te[i].name);
				break;
			}
		}

		// Mode 1 leaves the timer alone; Update never calls Change_Suche(false) in that mode.
		if (akt_modus == 2)
			change_such_timer = Time.time + 5f;
		if (akt_modus == 3)
			change_such_timer = Time.time + 3f;
	}
	/// <summary>
	/// Draws the slide frame and the current target's silhouette. Nothing is drawn while a game or
	/// round is loading, and no silhouette is drawn while such_zeiger is 0.
	/// </summary>
	public static void Zeige_Suche()
	{
		if (isLoading)
			return;

		if (bmpDia != null)
		{
			GUI.DrawTexture(rectDia, bmpDia);
		}
		if (such_zeiger > 0)
		{
			if (such_element[such_zeiger].bmp != null)
			{
				GUI.DrawTexture(rectSuche, such_element[such_zeiger].bmp);
			}
		}

	}


	/// <summary>
	/// Creates one target per non-fixed piece, with its silhouette loaded from "schatten/" plus the
	/// piece name.
	/// </summary>
	static void Init_Suche()
	{
		Debug.Log("Init_Suche() start ...");
		such_cnt = 0;
		for (int i = 1; i < te_cnt; i++)
		{
			if (te[i].fest == false)
			{
				such_cnt++;
				such_element[such_cnt] = new c_such();
				string datei = "schatten/" + te[i].name;
				such_element[such_cnt].bmp = Resources.Load(datei) as Texture2D;
				such_element[such_cnt].datei = te[i].datei;
				such_element[such_cnt].name = te[i].name;
				such_element[such_cnt].gefunden = false;
			}
		}

		// Caps max_suche at the target count so that the round-end check in Change_Suche can be
		// met.
		if (max_suche > such_cnt)
			max_suche = such_cnt;

		bmpDia = Resources.Load("gfx/dia") as Texture2D;
		const float suWidth = 150;
		const float suHeight = 150;
		float x = 10;
		float y = 10;

		// The panel sits at (10,10) and measures 150×150 reference units; the silhouette sits 10
		// units inside it on each side, at 130×130.
		rectSuche = new Rect((x + 10) * scx, (y + 10) * scy, (suWidth - 20) * scx, (suHeight - 20) * scy);
		rectDia = new Rect(x * scx, y * scy, suWidth * scx, suHeight * scy);

		such_zeiger = UnityEngine.Random.Range(1, such_cnt + 1);

		Debug.Log("Init_Suche() fertig ...");
	}

	/// <summary>
	/// Reads level/&lt;dir&gt;/info, removes line breaks, splits records on '#' and skips records
	/// of 3 characters or fewer. Each record is "file,x1,y1,x2,y2,name" with inclusive corners in
	/// reference units, e.g. "a.png,100,50,199,149,cup" gives a 100×100 rect at (100,50) and loads
	/// level/&lt;dir&gt;/a. The name "null" marks a fixed piece that is drawn but cannot be
	/// searched for.
	/// </summary>
	static bool Init_Level(int dir)
	{
		TextAsset ta = Resources.Load("level/" + dir + "/info") as TextAsset;
		string str = ta.text;
		str = str.Replace("\r", string.Empty);
		str = str.Replace("\n", string.Empty);
		string[] content = str.Split('#');
		te_cnt = 0;
		for (int i = 0; i < content.Length; i++)
		{
			if (content[i].Length > 3)
			{
				te_cnt++;
				string[] d1 = content[i].Split(',');
				int x1 = int.Parse(d1[1]);
				int y1 = int.Parse(d1[2]);
				int x2 = int.Parse(d1[3]) - x1;
				int y2 = int.Parse(d1[4]) - y1;
				te[te_cnt] = new c_element();
				te[te_cnt].rect = new Rect(x1 * scx, y1 * scy, (x2 + 1) * scx, (y2 + 1) * scy);
				// Drops the last four characters, i.e. a file extension such as ".png".
				te[te_cnt].datei = d1[0].Substring(0, d1[0].Length - 4);
				te[te_cnt].dir = dir.ToString();
				te[te_cnt].bmp = Resources.Load("level/" + dir + "/" + te[te_cnt].datei) as Texture2D;
				te[te_cnt].zeigen = true;
				if (d1[5] == "null")
				{
					te[te_cnt].fest = true;
				}
				else
				{
					te[te_cnt].fest = false;
				}
				te[te_cnt].name = d1[5];
				te[te_cnt].alpha = 1f;
				// A random start of 0–20 s staggers the first fade of each piece in mode 3.
				te[te_cnt].next_event_timer = Time.time + UnityEngine.Random.Range(0f, 20f);
			}
		}

		// Picks the ambient track by level number.
		switch (dir)
		{
		case 1:
			utils.Ambiente("ambient_2");
			break;
		case 2:
			utils.Ambiente("ambient_1");
			break;
		case 3:
			utils.Ambiente("ambient_4");
			break;
		case 4:
			utils.Ambiente("ambient_3");
			break;
		case 5:
			utils.Ambiente("ambient_2");
			break;
		case 6:
			utils.Ambiente("ambient_2");
			break;
		case 7:
			utils.Ambiente("ambient_1");
			break;
		case 8:
			utils.Ambiente("ambient_4");
			break;
		case 9:
			utils.Ambiente("ambient_3");
			break;
		case 10:
			utils.Ambiente("ambient_2");
			break;
		}

		return true;
	}
}
