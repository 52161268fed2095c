/*
 * Wraps the GoogleMobileAd plugin. Start registers the banner and interstitial unit IDs set in the
 * inspector (the WP8 IDs are private and stay empty), hooks empty interstitial callbacks and
 * preloads one interstitial. A single static banner is shared by the static helpers.
 */
using UnityEngine;

public class rendafen_ads : MonoBehaviour
{
	public string android_banner_id = string.Empty;
	public string android_interstitial_id = string.Empty;
	public string ios_banner_id = string.Empty;
	public string ios_interstitial_id = string.Empty;
	string wp8_banner_id = string.Empty;
	string wp8_interstitial_id = string.Empty;

	static GoogleMobileAdBanner banner;

	public enum banner_pos
	{
		oben,
		unten
	}


	void Start()
	{
		GoogleMobileAd.Init();

		GoogleMobileAd.SetBannersUnitID(android_banner_id, ios_banner_id, wp8_banner_id);
		GoogleMobileAd.SetInterstisialsUnitID(android_interstitial_id, ios_interstitial_id, wp8_interstitial_id);

		GoogleMobileAd.OnInterstitialLoaded += OnInterstisialsLoaded;
		GoogleMobileAd.OnInterstitialOpened += OnInterstisialsOpen;
		GoogleMobileAd.OnInterstitialClosed += OnInterstisialsClosed;

		GoogleMobileAd.LoadInterstitialAd();
	}

	/// <summary>
	/// Creates the banner at the top or bottom but keeps it hidden after loading, so it appears
	/// only when Show_Banner is called. Hide_Banner and Show_Banner do nothing before this has run.
	/// </summary>
	public static void Create_Banner(rendafen_ads.banner_pos pos)
	{
		if (pos == rendafen_ads.banner_pos.oben)
		{
			banner = GoogleMobileAd.CreateAdBanner(TextAnchor.UpperCenter, GADBannerSize.SMART_BANNER);
		}
		if (pos == rendafen_ads.banner_pos.unten)
		{
			banner = GoogleMobileAd.CreateAdBanner(TextAnchor.LowerCenter, GADBannerSize.SMART_BANNER);
		}

		banner.ShowOnLoad = false;
	}
	public static void Hide_Banner()
	{
		if (banner != null)
		{
			banner.Hide();
		}
	}
	public static void Show_Banner()
	{
		if (banner != null)
		{
			banner.Show();
		}
	}

	public static void Show_Interstitial()
	{
		Debug.Log("Show_Interstitial");
		GoogleMobileAd.ShowInterstitialAd();

		// Requests the next interstitial right away, so a later call has one loaded.
		GoogleMobileAd.LoadInterstitialAd();
	}


	private void OnInterstisialsLoaded()
	{
	}

	private void OnInterstisialsOpen()
	{
	}

	private void OnInterstisialsClosed()
	{
	}
}
