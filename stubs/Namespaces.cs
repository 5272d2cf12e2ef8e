// Stand-ins for the Google Mobile Ads and Fluvio plug-ins: src/ names them only in `using` lines.
namespace GoogleMobileAds.Api { }
namespace Thinksquirrel.Fluvio { }
