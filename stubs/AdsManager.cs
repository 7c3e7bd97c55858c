// Stand-in for the ad service: it is not rebuilt, and prints which ad it would show until the ads
// are removed, which PlayerPrefs keep.
using System;
using UnityEngine;

public class AdsManager
{
	private static AdsManager _instance = new AdsManager();

	public static AdsManager Instance
	{
		get
		{
			return _instance;
		}
	}

	private void Show(string ad)
	{
		if (PlayerPrefs.GetInt("_adsRemoved", 0) == 0)
		{
			Console.WriteLine("Ad: " + ad);
		}
	}

	public void RemoveAds()
	{
		PlayerPrefs.SetInt("_adsRemoved", 1);
	}

	public void ShowBanner()
	{
		Show("banner");
	}

	public void OnPlayButton()
	{
		Show("interstitial on play");
	}

	public void OnNextButton()
	{
		Show("interstitial on next");
	}

	public void OnReplayButton()
	{
		Show("interstitial on replay");
	}

	public void OnHomeButton()
	{
		Show("interstitial on home");
	}

	public void OnGamePause()
	{
		Show("interstitial on pause");
	}

	public void OnGameComplete()
	{
		Show("interstitial on level clear");
	}

	public void OnGameFail()
	{
		Show("interstitial on level failed");
	}
}
