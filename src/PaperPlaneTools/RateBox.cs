using UnityEngine;

#if UNITY_IOS
using UnityEngine.iOS;
#endif

namespace PaperPlaneTools
{
	public class RateBoxSettings
	{
		public RateBoxSettings ()
		{
			UseIOSReview = false;
		}

		public bool UseIOSReview {
			get;
			set;
		}
	}

}
