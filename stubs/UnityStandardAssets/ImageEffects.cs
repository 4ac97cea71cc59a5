// Stand-in for Unity Standard Assets' image effects BlurOptimized and BloomOptimized: behaviours that draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
    }

    public class BloomOptimized : MonoBehaviour
    {
    }
}
