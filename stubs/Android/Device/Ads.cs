// Stand-in for the Google Mobile Ads SDK: the ad view logs each request and shows no ad.
using Android.Content;

namespace Android.Gms.Ads
{
    public sealed class AdView : Android.Views.ViewGroup
    {
        public AdView(Context context) : base(context)
        {
        }

        public AdSize AdSize { get; set; }

        public string AdUnitId { get; set; }

        public void LoadAd(AdRequest adRequest)
        {
            Android.Util.Log.Info("Ads", "LoadAd unit=" + AdUnitId + " size=" + AdSize);
        }
    }

    public sealed class AdRequest
    {
        private AdRequest()
        {
        }

        public sealed class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public sealed class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize(-1, -2);

        public AdSize(int width, int height)
        {
            Width = width;
            Height = height;
        }

        public int Width { get; private set; }

        public int Height { get; private set; }

        public override string ToString()
        {
            return this == SmartBanner ? "smart_banner" : Width + "x" + Height;
        }
    }
}
