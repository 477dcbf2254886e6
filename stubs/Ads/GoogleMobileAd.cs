// Stand-in for Google Mobile Ads as wrapped by Stan's Assets (GoogleMobileAd, GoogleMobileAdBanner): banners and interstitials are kept in lists; create, load, show and hide are console lines.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum GADBannerSize { BANNER, SMART_BANNER }

public class GoogleMobileAdBanner
{
	public readonly int id;
	public bool IsLoaded { get; private set; }
	public bool IsOnScreen { get; private set; }
	bool showOnLoad;

	public GoogleMobileAdBanner(int id, TextAnchor anchor, GADBannerSize size)
	{
		this.id = id;
		IsLoaded = true;
		Debug.Log("[Admob] banner " + id + " created and loaded (" + size + ", " + anchor + ")");
	}

	public bool ShowOnLoad
	{
		get { return showOnLoad; }
		set { showOnLoad = value; if (value && IsLoaded && !IsOnScreen) Show(); }
	}

	public void Show() { IsOnScreen = true; Debug.Log("[Admob] banner " + id + " shown"); }

	public void Hide() { IsOnScreen = false; Debug.Log("[Admob] banner " + id + " hidden"); }
}

public static class GoogleMobileAd
{
	public static readonly List<GoogleMobileAdBanner> banners = new List<GoogleMobileAdBanner>();
	static readonly List<int> interstitials = new List<int>();
	public static int interstitialsShown { get; private set; }
	public static event Action OnInterstitialClosed;
	static int nextId = 1;

	public static void Init() { Debug.Log("[Admob] initialized"); }

	public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size)
	{
		var b = new GoogleMobileAdBanner(nextId++, anchor, size);
		banners.Add(b);
		return b;
	}

	public static void DestroyBanner(int id)
	{
		var b = banners.Find(x => x.id == id);
		if (b == null) return;
		if (b.IsOnScreen) b.Hide();
		banners.Remove(b);
		Debug.Log("[Admob] banner " + id + " destroyed");
	}

	public static bool IsInterstitialReady { get { return interstitials.Count > 0; } }

	public static void LoadInterstitialAd()
	{
		if (IsInterstitialReady) return;
		interstitials.Add(nextId);
		Debug.Log("[Admob] interstitial " + nextId++ + " loaded");
	}

	public static void ShowInterstitialAd()
	{
		if (!IsInterstitialReady) return;
		int id = interstitials[0];
		interstitials.RemoveAt(0);
		interstitialsShown++;
		Debug.Log("[Admob] interstitial " + id + " shown and closed");
		// Closes at once and raises OnInterstitialClosed inside this call; a real interstitial
		// stays up until the user closes it.
		if (OnInterstitialClosed != null) OnInterstitialClosed();
	}
}
