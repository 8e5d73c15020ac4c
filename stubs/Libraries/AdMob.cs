// Stand-in for the AdMob SDK (Com.Google.Ads), an ad service that is not rebuilt here: a banner
// view that says which ad unit it shows, and an interstitial that becomes ready a moment after it
// is loaded and covers the device's screen until the user closes it with back.
using System;
using Android.App;
using Android.Widget;

namespace Com.Google.Ads
{
    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        AdSize(int width, int height) { Width = width; Height = height; }
        public int Width { get; }
        public int Height { get; }
    }

    public class AdView : FrameLayout
    {
        readonly string unitId;
        bool loaded;

        public AdView(Activity activity, AdSize adSize, string adUnitId) : base(activity) { unitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        internal override string Describe() => loaded ? "banner ad of unit " + unitId : "";
    }

    public class ReceiveAdEventArgs : EventArgs { }

    public class DismissScreenEventArgs : EventArgs { }

    public class InterstitialAd
    {
        readonly Activity activity;
        readonly string unitId;

        public InterstitialAd(Activity activity, string adUnitId)
        {
            this.activity = activity;
            unitId = adUnitId;
        }

        public bool IsReady { get; private set; }
        public event EventHandler<ReceiveAdEventArgs> ReceiveAd;
        public event EventHandler<DismissScreenEventArgs> DismissScreen;

        public void LoadAd(AdRequest request) => activity.Phone.Loop.PostDelayed(() =>
        {
            IsReady = true;
            ReceiveAd?.Invoke(this, new ReceiveAdEventArgs());
        }, 300);

        public void Show()
        {
            if (IsReady)
                activity.Phone.ShowOverlay("interstitial ad of unit " + unitId, () => DismissScreen?.Invoke(this, new DismissScreenEventArgs()));
        }
    }
}
