// Stand-in for the Google Mobile Ad plug-in. No ad service is reached: loading raises the loaded event,
// showing raises opened then closed, and each call prints one line.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public static class GoogleMobileAd
{
    public static event Action OnInterstitialLoaded;
    public static event Action OnInterstitialOpened;
    public static event Action OnInterstitialClosed;

    static string banner_unit, interstitial_unit;

    public static void Init()
    {
        Console.WriteLine("ads: init");
    }

    public static void SetBannersUnitID(string android, string ios, string wp8)
    {
        // Only the Android id is kept and the ios and wp8 arguments are ignored, whereas the
        // plug-in uses the id for the platform it runs on.
        banner_unit = android;
        Console.WriteLine("ads: banner unit " + android);
    }

    public static void SetInterstisialsUnitID(string android, string ios, string wp8)
    {
        interstitial_unit = android;
        Console.WriteLine("ads: interstitial unit " + android);
    }

    public static void LoadInterstitialAd()
    {
        Console.WriteLine("ads: interstitial " + interstitial_unit + " loaded");
        OnInterstitialLoaded?.Invoke();
    }

    public static void ShowInterstitialAd()
    {
        Console.WriteLine("ads: interstitial " + interstitial_unit + " opened and closed");
        OnInterstitialOpened?.Invoke();
        OnInterstitialClosed?.Invoke();
    }

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
    {
        Console.WriteLine("ads: banner " + banner_unit + " " + anchor + " " + size);
        return new GoogleMobileAdBanner { anchor = anchor };
    }
}

public class GoogleMobileAdBanner
{
    internal TextAnchor anchor;
    public bool ShowOnLoad = true;

    public void Show()
    {
        Console.WriteLine("ads: banner " + anchor + " shown");
    }

    public void Hide()
    {
        Console.WriteLine("ads: banner " + anchor + " hidden");
    }
}
