// Stand-in for the IronSource ad network: an ad network with no ads to fill. A rewarded video or
// offerwall show raises its show-failed event with an IronSourceError, no interstitial is ever ready,
// and loading loads nothing.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class IronSourceAdUnits
{
    public const string REWARDED_VIDEO = "rewardedvideo";
    public const string INTERSTITIAL = "interstitial";
    public const string OFFERWALL = "offerwall";
}

public class IronSourceError
{
    readonly int code;
    readonly string description;
    public IronSourceError(int code, string description) { this.code = code; this.description = description; }
    public override string ToString() { return code + " : " + description; }
}

/// <summary>
/// With no constructor, every placement gives null, null and 0; the real SDK builds it from the
/// reward callback's values.
/// </summary>
public class IronSourcePlacement
{
    readonly string placementName, rewardName;
    readonly int rewardAmount;
    public string getPlacementName() { return placementName; }
    public string getRewardName() { return rewardName; }
    public int getRewardAmount() { return rewardAmount; }
}

public class IronSource
{
    static readonly IronSource agent = new IronSource();
    public static IronSource Agent { get { return agent; } }

    static IronSourceError NoFill(string unit) { return new IronSourceError(509, "No ads to show for " + unit); }

    /// <summary>
    /// Only logs; the real SDK also goes on to raise availability events such as
    /// onRewardedVideoAvailabilityChangedEvent, which this one never does.
    /// </summary>
    public void init(string appKey, params string[] adUnits) { Debug.Log("IronSource.init " + appKey + " " + string.Join(",", adUnits)); }
    public void onApplicationPause(bool isPaused) { Debug.Log("IronSource.onApplicationPause " + isPaused); }

    public void showRewardedVideo() { showRewardedVideo(null); }
    public void showRewardedVideo(string placementName)
    {
        Debug.Log("IronSource.showRewardedVideo " + placementName);
        IronSourceEvents.Raise(IronSourceEvents.onRewardedVideoAdShowFailedEvent, NoFill(IronSourceAdUnits.REWARDED_VIDEO));
    }

    public void showOfferwall() { showOfferwall(null); }
    public void showOfferwall(string placementName)
    {
        Debug.Log("IronSource.showOfferwall " + placementName);
        IronSourceEvents.Raise(IronSourceEvents.onOfferwallShowFailedEvent, NoFill(IronSourceAdUnits.OFFERWALL));
    }

    public bool isInterstitialReady() { return false; }
    public void loadInterstitial() { Debug.Log("IronSource.loadInterstitial: no fill"); }
    public void showInterstitial() { showInterstitial(null); }
    /// <summary>
    /// The real SDK raises an interstitial show-failed event when nothing is ready; here nothing is
    /// raised.
    /// </summary>
    public void showInterstitial(string placementName)
    {
        Debug.Log("IronSource.showInterstitial " + placementName);
    }
}

/// <summary>The component that receives the network's callbacks; its events are public static delegates.</summary>
public class IronSourceEvents : MonoBehaviour
{
    public static Action onRewardedVideoAdOpenedEvent;
    public static Action onRewardedVideoAdClosedEvent;
    public static Action<bool> onRewardedVideoAvailabilityChangedEvent;
    public static Action onRewardedVideoAdStartedEvent;
    public static Action onRewardedVideoAdEndedEvent;
    public static Action<IronSourcePlacement> onRewardedVideoAdRewardedEvent;
    public static Action<IronSourceError> onRewardedVideoAdShowFailedEvent;
    public static Action onInterstitialAdClickedEvent;
    public static Action onInterstitialAdClosedEvent;
    public static Action onInterstitialAdOpenedEvent;
    public static Action onInterstitialAdShowSucceededEvent;
    public static Action onOfferwallClosedEvent;
    public static Action onOfferwallOpenedEvent;
    public static Action<IronSourceError> onOfferwallShowFailedEvent;
    public static Action<Dictionary<string, object>> onOfferwallAdCreditedEvent;
    public static Action<IronSourceError> onGetOfferwallCreditsFailedEvent;
    public static Action<bool> onOfferwallAvailableEvent;

    static IronSourceEvents()
    {
        // A new scene (Engine.Reset) starts with no listeners.
        Engine.reset += () =>
        {
            foreach (FieldInfo f in typeof(IronSourceEvents).GetFields(BindingFlags.Public | BindingFlags.Static)) f.SetValue(null, null);
        };
    }

    internal static void Raise(Action<IronSourceError> e, IronSourceError error)
    {
        Debug.Log("IronSource: show failed, " + error);
        if (e != null) e(error);
    }
}
