// Stand-in for the UnityEngine.iOS namespace; the scripts use none of its members.
namespace UnityEngine.iOS
{
    internal static class Placeholder
    {
    }
}
