// Stand-in for the Google Mobile Ads plug-in's AdRequest (GoogleMobileAds.Api). This is a
// stand-in, not the plug-in: a request carries no targeting here.
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        private AdRequest() { }

        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }
}
