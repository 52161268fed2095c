// Stand-in for the UniWebView plug-in (a web view over the game on the phone): Load fetches the url for real
// and raises OnLoadComplete; a uniwebview://PATH?k=v link that the user follows raises OnReceivedMessage.
// Show and Hide print what the view shows.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UniWebViewEdgeInsets
{
    public int top, left, bottom, right;

    public UniWebViewEdgeInsets(int top, int left, int bottom, int right)
    {
        this.top = top; this.left = left; this.bottom = bottom; this.right = right;
    }
}

public class UniWebViewMessage
{
    public string path;
    public Dictionary<string, string> args = new Dictionary<string, string>();
}

public class UniWebView : MonoBehaviour
{
    public delegate void LoadCompleteDelegate(UniWebView webView, bool success, string errorMessage);
    public delegate void ReceivedMessageDelegate(UniWebView webView, UniWebViewMessage message);

    public event LoadCompleteDelegate OnLoadComplete;
    public event ReceivedMessageDelegate OnReceivedMessage;

    public UniWebViewEdgeInsets insets;
    public string url;
    string page;

    public void SetUseWideViewPort(bool use) { }
    public void ShowToolBar(bool animate) { }
    public void SetTransparentBackground(bool transparent) { }
    public void LoadWithOverviewMode(bool overview) { }

    public void Load()
    {
        WWW www = new WWW(url);
        page = www.text;
        OnLoadComplete(this, www.error == null, www.error);
    }

    public void Show(bool fade, UniWebViewTransitionEdge edge, float duration, Action finished)
    {
        Console.WriteLine("web view " + url + " below " + insets.top + " px:\n" + page);
    }

    public void Hide(bool fade, UniWebViewTransitionEdge edge, float duration, Action finished)
    {
        Console.WriteLine("web view hidden");
    }

    // the user follows a link in the page
    public void Follow(string link)
    {
        Uri uri = new Uri(link);
        if (uri.Scheme != "uniwebview")
        {
            url = link;
            Load();
            return;
        }

        UniWebViewMessage message = new UniWebViewMessage { path = uri.Host };
        foreach (string kv in uri.Query.TrimStart('?').Split('&', StringSplitOptions.RemoveEmptyEntries))
        {
            string[] p = kv.Split('=', 2);
            message.args[p[0]] = Uri.UnescapeDataString(p[1]);
        }
        OnReceivedMessage(this, message);
    }

    void OnDestroy()
    {
        Console.WriteLine("web view closed");
    }
}
