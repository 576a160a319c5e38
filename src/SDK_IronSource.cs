/*
 * ISDK adapter for IronSource ads. Init creates a persistent host object for IronSourceEvents and
 * starts the rewarded video, interstitial and offerwall units. Start subscribes this object's
 * handlers to the SDK's static events, and Call shows or loads ads by event name. Each handler
 * reports back through Back, which passes the event name and any details to Util.CallMethod with
 * the "SDKSystem" target. ToInstane saves the registered object in a static field that Instance
 * returns.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.CompilerServices;
using Debugger;
using UnityEngine.Networking;
using LuaFramework;

public class SDK_IronSource : ISDK
{
    /// <summary>
    /// This stays null until ToInstane runs, which SDKInstance.Add does right after creating the
    /// object, so Instance() returns null before registration.
    /// </summary>
    static SDK_IronSource instance;
    private MonoBehaviour mono = null;
    public SDK_IronSource()
    {

    }

    public static SDK_IronSource Instance()
    {
        return instance;
    }

    /// <summary>
    /// As an explicit interface member, this can only be called through an ISDK reference. Passing
    /// any other ISDK type makes the as-cast yield null and clears the stored instance.
    /// </summary>
    void ISDK.ToInstane(ISDK i)
    {
        instance = i as SDK_IronSource;
    }

    public void Call(string event_, params object[] arg)
    {
        // An empty params array becomes null, so a call with no placement uses the SDK's
        // default-placement overloads.
        if (arg != null && arg.Length == 0) arg = null;
        if (event_ == "showRewardedVideo")
        {
            // With arguments, arg[0] is taken as a placement name, and a non-string value becomes
            // a null placement through the as-cast.
            if (arg == null)
                IronSource.Agent.showRewardedVideo();
            else
                IronSource.Agent.showRewardedVideo(arg[0] as string);
        }
        else if (event_ == "showOfferwall")
        {
            if (arg == null)
                IronSource.Agent.showOfferwall();
            else
                IronSource.Agent.showOfferwall(arg[0] as string);
        }
        else if (event_ == "showInterstitial")
        {
            // When no interstitial is ready, a load is requested and nothing is shown, so the
            // caller must send showInterstitial again later.
            if (IronSource.Agent.isInterstitialReady())
            {
                if (arg == null)
                    IronSource.Agent.showInterstitial();
                else
                    IronSource.Agent.showInterstitial(arg[0] as string);
            }
            else
                IronSource.Agent.loadInterstitial();
        }
        else if (event_ == "loadInterstitial")
        {
            IronSource.Agent.loadInterstitial();
        }
    }

    public void Back(string event_, params object[] arg)
    {
        Util.CallMethod("SDKSystem", event_, arg);
    }

    public void Close()
    {

    }

    public void Init(MonoBehaviour mono)
    {
        // The "IronSource" GameObject carries the IronSourceEvents component, and
        // DontDestroyOnLoad keeps it alive across scene loads. Each Init call creates another such
        // object.
        GameObject ob = new GameObject("IronSource");
        ob.AddComponent<IronSourceEvents>();
        GameObject.DontDestroyOnLoad(ob);
        string appKey = "YOUR_IRONSOURCE_APP_KEY";
        // The rewarded video, interstitial and offerwall units that Call shows.
        IronSource.Agent.init(appKey, IronSourceAdUnits.REWARDED_VIDEO, IronSourceAdUnits.INTERSTITIAL, IronSourceAdUnits.OFFERWALL);
        this.mono = mono;
    }

    public void OnApplicationPause(bool pause)
    {
        // The pause state is passed straight to the SDK, which needs it on every pause and resume.
        IronSource.Agent.onApplicationPause(pause);
    }

    public void Start()
    {
        // SDKInstance.Add does not call Start, so it must be invoked separately before any
        // callback reaches Lua. It must run only once, because each call adds every handler again
        // and each event would then be reported twice.
        IronSourceEvents.onRewardedVideoAdOpenedEvent += RewardedVideoAdOpenedEvent;
        IronSourceEvents.onRewardedVideoAdClosedEvent += RewardedVideoAdClosedEvent;
        IronSourceEvents.onRewardedVideoAvailabilityChangedEvent += RewardedVideoAvailabilityChangedEvent;
        IronSourceEvents.onRewardedVideoAdStartedEvent += RewardedVideoAdStartedEvent;
        IronSourceEvents.onRewardedVideoAdEndedEvent += RewardedVideoAdEndedEvent;
        IronSourceEvents.onRewardedVideoAdRewardedEvent += RewardedVideoAdRewardedEvent;
        IronSourceEvents.onRewardedVideoAdShowFailedEvent += RewardedVideoAdShowFailedEvent;

        ///Interstitial API
        IronSourceEvents.onInterstitialAdClickedEvent += InterstitialAdClickedEvent;
        IronSourceEvents.onInterstitialAdClosedEvent += InterstitialAdClosedEvent;
        IronSourceEvents.onInterstitialAdOpenedEvent += InterstitialAdOpenedEvent;
        IronSourceEvents.onInterstitialAdShowSucceededEvent += InterstitialAdShowSucceededEvent;

        ///Offerwall API     
        IronSourceEvents.onOfferwallClosedEvent += OfferwallClosedEvent;
        IronSourceEvents.onOfferwallOpenedEvent += OfferwallOpenedEvent;
        IronSourceEvents.onOfferwallShowFailedEvent += OfferwallShowFailedEvent;
        IronSourceEvents.onOfferwallAdCreditedEvent += OfferwallAdCreditedEvent;
        IronSourceEvents.onGetOfferwallCreditsFailedEvent += GetOfferwallCreditsFailedEvent;
        IronSourceEvents.onOfferwallAvailableEvent += OfferwallAvailableEvent;
    }

    public string ToName()
    {
        return "IronSource";
    }

    #region Interstitial   =======================================
    void InterstitialAdClickedEvent()
    {
        Back("InterstitialAdClickedEvent");
    }
    void InterstitialAdClosedEvent()
    {
        Back("InterstitialAdClosedEvent");
    }
    void InterstitialAdOpenedEvent()
    {
        Back("InterstitialAdOpenedEvent");
    }
    void InterstitialAdShowSucceededEvent()
    {
        Back("InterstitialAdShowSucceededEvent");
    }
    #endregion
    #region RewardingVideo  =======================================
    void RewardedVideoAdOpenedEvent()
    {
        Back("RewardedVideoAdOpenedEvent");
    }
    void RewardedVideoAdClosedEvent()
    {
        Back("RewardedVideoAdClosedEvent");
    }
    void RewardedVideoAvailabilityChangedEvent(bool available)
    {
        // The availability flag is boxed into the params array, so Lua receives it as the single
        // argument after the event name.
        Back("RewardedVideoAvailabilityChangedEvent", available);
    }
    void RewardedVideoAdStartedEvent()
    {
        Back("RewardedVideoAdStartedEvent");
    }
    void RewardedVideoAdEndedEvent()
    {
        Back("RewardedVideoAdEndedEvent");
    }
    void RewardedVideoAdRewardedEvent(IronSourcePlacement placement)
    {
        // Lua receives three arguments after the event name: placement name, reward name, then
        // reward amount.
        Back("RewardedVideoAdRewardedEvent", 
            placement.getPlacementName(), 
            placement.getRewardName(), 
            placement.getRewardAmount());
    }
    void RewardedVideoAdShowFailedEvent(IronSourceError error)
    {
        // Only the event name is reported here, and the IronSourceError is not passed on.
        Back("RewardedVideoAdShowFailedEvent");
    }
    #endregion
    #region Offerwall  ============================================
    void OfferwallAvailableEvent(bool canShowOfferwall)
    {
        Back("OfferwallAvailableEvent", canShowOfferwall);
    }
    void OfferwallOpenedEvent()
    {
        Back("OfferwallOpenedEvent");
    }
    void OfferwallShowFailedEvent(IronSourceError error)
    {
        // Unlike the rewarded video failure, the offerwall failures pass the IronSourceError
        // object itself on to Lua.
        Back("OfferwallShowFailedEvent", error);
    }
    void OfferwallAdCreditedEvent(Dictionary<string, object> dict)
    {
        // The credit details dictionary is passed as one argument without being unpacked.
        Back("OfferwallAdCreditedEvent", dict);
    }
    void GetOfferwallCreditsFailedEvent(IronSourceError error)
    {
        Back("GetOfferwallCreditsFailedEvent", error);
    }
    void OfferwallClosedEvent()
    {
        Back("OfferwallClosedEvent");
    }
    #endregion
}
