// Stand-in for the FiveAd interstitial ad SDK: an ad loads on a later frame (not offline, not
// before FiveAd is initialized with loading enabled), is READY, and Show prints it.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum FiveAdFormat { Interstitial }
public enum FiveAdState { NOT_LOADED, LOADING, READY, ERROR, CLOSED }

public interface IFiveAdListener
{
    void OnFiveAdLoad(string slotId);
    void OnFiveAdError(string slotId, string error);
    void OnFiveAdClose(string slotId);
}

public class FiveAdConfig
{
    public string appId;
    public List<FiveAdFormat> formats = new List<FiveAdFormat>();
    public bool isTest;

    public FiveAdConfig(string appId)
    {
        this.appId = appId;
    }
}

public static class FiveAd
{
    internal static FiveAdConfig config;
    internal static bool loading;

    public static void Initialize(FiveAdConfig fiveAdConfig, GameObject callbackObject)
    {
        config = fiveAdConfig;
    }

    public static void EnableLoading(bool enable)
    {
        loading = enable;
    }
}

public class FiveAdInterstitial : IDisposable
{
    readonly string slotId;
    IFiveAdListener listener;
    FiveAdState state = FiveAdState.NOT_LOADED;

    public FiveAdInterstitial(string slotId)
    {
        this.slotId = slotId;
    }

    public void SetListener(IFiveAdListener adListener)
    {
        listener = adListener;
    }

    public void LoadAd()
    {
        state = FiveAdState.LOADING;
        Engine.later.Add(() =>
        {
            if (state != FiveAdState.LOADING)
            {
                return;
            }
            string error = FiveAd.config == null || !FiveAd.loading ? "not initialized"
                : Application.internetReachability == NetworkReachability.NotReachable ? "network error" : null;
            state = error == null ? FiveAdState.READY : FiveAdState.ERROR;
            if (error == null)
            {
                listener.OnFiveAdLoad(slotId);
            }
            else
            {
                listener.OnFiveAdError(slotId, error);
            }
        });
    }

    public FiveAdState GetState()
    {
        return state;
    }

    public bool Show()
    {
        if (state != FiveAdState.READY)
        {
            return false;
        }
        Console.WriteLine("[ad] interstitial " + FiveAd.config.appId + "/" + slotId + (FiveAd.config.isTest ? " (test ad)" : ""));
        state = FiveAdState.CLOSED;
        listener.OnFiveAdClose(slotId);
        return true;
    }

    public void Dispose()
    {
        state = FiveAdState.CLOSED;
    }
}
