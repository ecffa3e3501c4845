// Stand-ins for the ad service (ConsoliAds), billing (Sdkbox) and analytics (GameAnalyticsSDK): no
// network. Ads: a zone's rewarded video is ready once loaded after initialize and plays on a later
// frame. Billing: nothing is ever bought. Analytics: prints the events it is sent.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ConsoliAds : MonoBehaviour
{
    static ConsoliAds instance;
    public static event Action onRewardedVideoAdCompletedEvent;
    bool initialized;
    readonly HashSet<int> ready = new HashSet<int>();

    /// <summary>One object that outlives scene loads.</summary>
    public static ConsoliAds Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("ConsoliAds");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<ConsoliAds>();
            }
            return instance;
        }
    }

    public void initialize(bool userConsent)
    {
        initialized = true;
    }

    public void HideBanner()
    {
    }

    public void LoadRewarded(int zone)
    {
        if (initialized)
            ready.Add(zone);
    }

    public bool IsRewardedVideoAvailable(int zone)
    {
        return ready.Contains(zone);
    }

    public void ShowRewardedVideo(int zone)
    {
        if (ready.Remove(zone))
            StartCoroutine(Play(zone));
    }

    IEnumerator Play(int zone)
    {
        Debug.Log("Rewarded video played, zone " + zone);
        yield return null;
        onRewardedVideoAdCompletedEvent?.Invoke();
    }

    public string RateUsURL()
    {
        return "https://store.example/rate";
    }

    public string MoreFunURL()
    {
        return "https://store.example/more-apps";
    }
}

namespace Sdkbox
{
    public class Product
    {
        public string name;
    }
}

namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus { Start, Complete, Fail }

    public static class GameAnalytics
    {
        public static void Initialize()
        {
            Console.WriteLine("GameAnalytics initialized");
        }

        public static void NewProgressionEvent(GAProgressionStatus progressionStatus, string progression01, string progression02)
        {
            Console.WriteLine("GameAnalytics " + progressionStatus + " " + progression01 + " " + progression02);
        }
    }
}
