// Stand-in for the Google Mobile Ads Unity plug-in (GoogleMobileAds.Api, v3-era API): the request, size,
// position and event-argument types the game uses. No network: every request loads (see Ads.cs).
using System;

namespace GoogleMobileAds.Api
{
    /// <summary>An ad request; the game builds it with no targeting.</summary>
    public class AdRequest
    {
        private AdRequest()
        {
        }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    /// <summary>A banner size; the game asks only for the smart banner (full screen width).</summary>
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string m_Name;

        private AdSize(string name)
        {
            m_Name = name;
        }

        public override string ToString()
        {
            return m_Name;
        }
    }

    public enum AdPosition
    {
        Bottom = 1,
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    /// <summary>The reward of a rewarded video (its currency name and amount as set for the ad unit).</summary>
    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }

        public override string ToString()
        {
            return Amount + " " + Type;
        }
    }
}
