// Stand-in for the ad network's client: there is no ad network here, so no ad is ever ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool isReady() { return false; }
    }
}
