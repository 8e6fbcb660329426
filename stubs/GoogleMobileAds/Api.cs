// Stand-in for the Google Mobile Ads plug-in (no ad network here): loading an ad succeeds and raises
// its loaded event, showing an interstitial raises its opening and closed events, and each step is
// written to the log.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdSize
    {
        SmartBanner
    }

    public enum AdPosition
    {
        Bottom
    }

    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public Dictionary<string, string> extras = new Dictionary<string, string>();

        public override string ToString()
        {
            string text = "";
            foreach (KeyValuePair<string, string> e in extras)
            {
                text += " " + e.Key + "=" + e.Value;
            }
            return text;
        }

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddTestDevice(string device)
            {
                return this;
            }

            public Builder AddExtra(string key, string value)
            {
                request.extras[key] = value;
                return this;
            }

            public AdRequest Build()
            {
                return request;
            }
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[ads] banner requested" + request);
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public void Show()
        {
            Debug.Log("[ads] banner shown");
        }

        public void Hide()
        {
            Debug.Log("[ads] banner hidden");
        }

        public void Destroy()
        {
            Debug.Log("[ads] banner destroyed");
        }
    }

    public class InterstitialAd
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        bool loaded;

        public InterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            Debug.Log("[ads] interstitial requested" + request);
            loaded = true;
            if (OnAdLoaded != null)
            {
                OnAdLoaded(this, EventArgs.Empty);
            }
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void Show()
        {
            Debug.Log("[ads] interstitial shown");
            loaded = false;
            if (OnAdOpening != null)
            {
                OnAdOpening(this, EventArgs.Empty);
            }
            if (OnAdClosed != null)
            {
                OnAdClosed(this, EventArgs.Empty);
            }
        }

        public void Destroy()
        {
            Debug.Log("[ads] interstitial destroyed");
            loaded = false;
        }
    }
}
