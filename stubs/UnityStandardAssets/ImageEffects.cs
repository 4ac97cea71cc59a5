// Stand-in for Unity Standard Assets' image effects BlurOptimized and BloomOptimized: behaviours that keep their settings and draw nothing.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public enum BlurType { StandardGauss = 0, SgxGauss = 1 }

        [Range(0, 2)] public int downsample = 1;
        [Range(0.0f, 10.0f)] public float blurSize = 3.0f;
        [Range(1, 4)] public int blurIterations = 2;
        public BlurType blurType = BlurType.StandardGauss;
    }

    public class BloomOptimized : MonoBehaviour
    {
        public enum Resolution { Low = 0, High = 1 }
        public enum BlurType { Standard = 0, Sgx = 1 }

        [Range(0.0f, 1.5f)] public float threshold = 0.25f;
        [Range(0.0f, 2.5f)] public float intensity = 0.75f;
        [Range(0.25f, 5.5f)] public float blurSize = 1.0f;
        public Resolution resolution = Resolution.Low;
        [Range(1, 4)] public int blurIterations = 1;
        public BlurType blurType = BlurType.Standard;
    }
}
