// Stand-in for the UnityEngine.Advertisements namespace (Unity Ads); the scripts use none of its members, so it shows no ads.
namespace UnityEngine.Advertisements
{
    internal static class Placeholder
    {
    }
}
