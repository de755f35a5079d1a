// Stand-in for the AdMob plug-in (Singletone, AndroidAdMobController, CEvent). There is no ad network
// here: no ad is fetched or shown. Loading and showing raise the events that the scripts listen for.
using System.Collections.Generic;
using UnityEngine;

public class Singletone<T> where T : new() {

	static T single;

	// Made once, kept across scene loads.
	public static T instance
	{
		get
		{
			if (single == null) single = new T();
			return single;
		}
	}
}

public class AndroidAdMobController {

	Dictionary<string, EventHandlerFunction> listeners = new Dictionary<string, EventHandlerFunction>();

	public void Init (string bannersUnitId, string interstisialsUnitId) { }

	public void SetInterstisialsUnitID (string unitId) { }

	public void addEventListener (string eventName, EventHandlerFunction handler)
	{
		EventHandlerFunction others;
		listeners.TryGetValue(eventName, out others);
		listeners[eventName] = others + handler;
	}

	public void StartInterstitialAd () { }

	public void LoadInterstitialAd ()
	{
		Dispatch("on_interstitial_ad_loaded");
	}

	public void ShowInterstitialAd ()
	{
		Debug.Log("An interstitial ad would show here");
		Dispatch("on_interstitial_ad_opened");
	}

	void Dispatch (string eventName)
	{
		EventHandlerFunction handler;
		if (listeners.TryGetValue(eventName, out handler)) handler();
	}
}

// The payload of DataEventHandlerFunction; nothing raises one.
public class CEvent { }
