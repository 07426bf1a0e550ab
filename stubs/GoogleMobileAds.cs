// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): no network and no ads; it keeps
// the requests and logs what would be shown. Only what src/ calls.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public enum Gender { Unknown, Male, Female }

    public class AdSize
    {
        public int width, height;
        public static readonly AdSize Banner = new AdSize { width = 320, height = 50 };
    }

    public class AdRequest
    {
        public const string TestDeviceSimulator = "SIMULATOR";
        public List<string> testDevices = new List<string>();
        public List<string> keywords = new List<string>();
        public Gender gender;
        public DateTime birthday;
        public bool childDirected;
        public Dictionary<string, string> extras = new Dictionary<string, string>();

        public class Builder
        {
            AdRequest request = new AdRequest();

            public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }
            public Builder AddKeyword(string keyword) { request.keywords.Add(keyword); return this; }
            public Builder SetGender(Gender gender) { request.gender = gender; return this; }
            public Builder SetBirthday(DateTime birthday) { request.birthday = birthday; return this; }
            public Builder TagForChildDirectedTreatment(bool tag) { request.childDirected = tag; return this; }
            public Builder AddExtra(string key, string value) { request.extras[key] = value; return this; }
            public AdRequest Build() { return request; }
        }
    }

    public class BannerView
    {
        string adUnitId;
        AdSize size;
        AdPosition position;
        AdRequest request;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            size = adSize;
            this.position = position;
        }

        public void LoadAd(AdRequest request) { this.request = request; }
        public void Show() { Debug.Log("Banner " + adUnitId + " shown at " + position + ", " + size.width + "x" + size.height); }
        public void Hide() { Debug.Log("Banner " + adUnitId + " hidden"); }
    }

    public class InterstitialAd
    {
        string adUnitId;
        AdRequest request;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) { this.request = request; }
        /// <summary>
        /// IsLoaded turns true as soon as LoadAd is given a request, with nothing fetched; the
        /// plugin reports true only once an ad has actually arrived.
        /// </summary>
        public bool IsLoaded() { return request != null; }
        public void Show() { Debug.Log("Interstitial " + adUnitId + " shown"); }
    }
}
