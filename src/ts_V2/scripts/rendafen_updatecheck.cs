/*
 * Checks a web service for a newer app version before the game starts. Start sends the app
 * version, a fixed "android" OS, the bundle identifier and the system language, and the reply is
 * read as &-separated key=value pairs. If ok is "1", an overlay with update_text opens, and its
 * buttons lead either to the market page or on to start_scene. On any other reply, or on a request
 * error, start_scene is loaded directly.
 */
using UnityEngine;
using System.Collections;

public class rendafen_updatecheck : MonoBehaviour
{
	public string start_scene;
	bool DEBUG_ON = false;
	public string service_url = "https://updates.example/update_check.php?mode=check";
	string data_return;

	string update_text = string.Empty;
	string update_url = string.Empty;
	/// <summary>
	/// GetRectMenu sets rectMenu and scf, and MausMenuRect reads them, so clicks are tested in the
	/// same layout the overlay is drawn in.
	/// </summary>
	public Rect rectMenu;
	public float scf;

	Rect rectHG;
	Texture2D bmpHG;
	Rect rectVerlauf;
	Texture2D bmpVerlauf;

	public Rect rectHinweis;

	void Start()
	{
		Check_Update();
	}
	void Update()
	{
		Update_Hinweis();
	}
	void OnGUI()
	{
		Draw_Hinweis();
	}

	void Check_Update()
	{
		string os = "android";
		string was = "&app_version=" + Application.version + "&app_os=" + os + "&bundle=" + Application.bundleIdentifier + "&lang=" + Application.systemLanguage;
		StartCoroutine(WWW_Update(was));
	}
	void Make_Update_URL()
	{
		update_url = "market://details?id=" + Application.bundleIdentifier;
	}

	void Init_Hinweis()
	{
		if (DEBUG_ON)
			Debug.Log("Init_Hinweis()");
		bmpHG = Resources.Load("rendafen/screen_update") as Texture2D;

		rectHG = GetRectMenu();
		// The text area is given in 1024-unit menu coordinates. On a 768-pixel-tall landscape
		// screen, scf is 0.75, which gives about 605×382 pixels offset by 81,145 from the menu
		// corner.
		rectHinweis = new Rect(rectHG.x + 108 * scf, rectHG.y + 193 * scf, 807 * scf, 509 * scf);

		rectVerlauf = new Rect(0f, 0f, Screen.width, Screen.height);
		bmpVerlauf = Resources.Load("rendafen/verlauf") as Texture2D;

	}
	void Update_Hinweis()
	{
		// bmpHG is only loaded by Init_Hinweis, so clicks do nothing until the update notice is
		// up.
		if (bmpHG == null)
			return;

		if (Input.GetKeyDown("mouse 0"))
		{
			// The button areas are in 1024-unit menu coordinates: the wide area near the bottom
			// opens the store link, and the square at the top right moves on to start_scene.
			if (MausMenuRect(new Rect(157f, 816f, 709f, 134f)))
			{
				Init_Link_AppStore();
			}
			if (MausMenuRect(new Rect(879f, 20f, 132f, 132f)))
			{
				if (DEBUG_ON)
					Debug.Log("Cancel!");
				// With an empty start_scene, the overlay stays on screen.
				if (start_scene != string.Empty)
					Application.LoadLevel(start_scene);
			}
		}
	}
	void Draw_Hinweis()
	{
		// The images draw only once loaded, but the label is drawn every frame; update_text stays
		// empty until a reply with ok=1 arrives.
		if (bmpVerlauf != null)
			GUI.DrawTexture(rectVerlauf, bmpVerlauf);

		if (bmpHG != null)
			GUI.DrawTexture(rectHG, bmpHG);

		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// Padding of 50 and a font size of 40 reference units scale with scf.
		int rand = (int)(50 * scf);
		GUI.skin.label.padding = new RectOffset(rand, rand, rand, rand);
		GUI.skin.label.fontSize = (int)(40	 * scf);
		GUI.skin.label.font = null;
		GUI.Label(rectHinweis, update_text);
	}
	void Init_Link_AppStore()
	{
		if (DEBUG_ON)
			Debug.Log("Init_Link_AppStore() " + update_url);
		Application.OpenURL(update_url);
	}
	void Weiter_Nach_Error()
	{
		if (start_scene != string.Empty)
			Application.LoadLevel(start_scene);
	}

	public IEnumerator WWW_Update(string was)
	{
		// Only the appended parameters are escaped; service_url is used as it is.
		string url = service_url + System.Uri.EscapeUriString(was);
		if (DEBUG_ON)
			Debug.Log("URL: " + url);

		WWW www = new WWW(url);
		// Yielding the WWW suspends the coroutine until the request has finished.
		yield return (www);
		if (string.IsNullOrEmpty(www.error) == false)
		{
			if (DEBUG_ON)
				Debug.Log("www error: " + www.error);
			Weiter_Nach_Error();
			yield break;
		}
		if (DEBUG_ON)
			Debug.Log("www.text: " + www.text);

		data_return = www.text;

		if (Get_Data("ok=") == "1")
		{
			update_text = Get_Data("update_text=");
			Make_Update_URL();

			Init_Hinweis();
		}
		else
		{
			Debug.Log("kein Update noetig!");

			if (start_scene != string.Empty)
				Application.LoadLevel(start_scene);
		}
	}

	/// <summary>
	/// Returns the text between the first and any second '=' of the first pair containing was, or
	/// an empty string if no pair does. With "ok=1&amp;update_text=New", Get_Data("ok=") returns
	/// "1". It reads data_return, so it is only meaningful after WWW_Update has stored the reply.
	/// </summary>
	string Get_Data(string was)
	{
		string daten = string.Empty;
		string[] content = data_return.Split('&');
		for (int i = 0; i < content.Length; i++)
		{
			if (content[i].IndexOf(was) >= 0)
			{
				string[] dat2 = content[i].Split('=');
				return dat2[1];
			}
		}
		return daten;
	}

	/// <summary>
	/// Fits a square with the shorter screen side, centred: 1280×720 gives 720×720 at x 280, with
	/// scf 720/1024 = 0.703125.
	/// </summary>
	Rect GetRectMenu()	// Vergroesserungsfaktor fuer das Menu relativ zur Aufloesung ...
	{
		Rect ein;
		float aspekt = 1f;

		float sc;
		if (Screen.width > Screen.height)
		{
			sc = Screen.height;
			float wmenu = sc * aspekt;
			float left = (Screen.width - wmenu) / 2f;
			float top = (Screen.height - sc) / 2f;
			ein = new Rect(left, top, wmenu, sc);
			scf = Screen.height / 1024f;
		}
		else
		{
			sc = Screen.width;
			float hmenu = sc / aspekt;
			float left = (Screen.width - sc) / 2f;
			float top = (Screen.height - hmenu) / 2f;
			ein = new Rect(left, top, sc, hmenu);
			scf = Screen.width / 1024f;
		}
		rectMenu = ein;
		return ein;
	}
	bool MausMenuRect(Rect r)
	{
		float mouse_x = Input.mousePosition.x;
		// Input.mousePosition counts y from the bottom; this flips it to the GUI's top-down
		// coordinates.
		float mouse_y = Mathf.Abs(Input.mousePosition.y - Screen.height);
		r.x = r.x * scf;
		r.y = r.y * scf;
		r.width = r.width * scf;
		r.height = r.height * scf;
		// The rect is scaled first and then shifted by the menu's corner. The strict comparisons
		// below exclude the edges.
		r.x += rectMenu.x;
		r.y += rectMenu.y;
		if (mouse_x > r.x && mouse_x < (r.x + r.width))
		{
			if (mouse_y > r.y && mouse_y < (r.y + r.height))
			{
				return true;
			}
		}
		return false;
	}
}
