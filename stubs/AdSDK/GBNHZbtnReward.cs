// Stand-in for the ad SDK's rewarded-ad button: it only names its reward type (the settings key "reward" + rewardType).
using UnityEngine;

namespace Assets.Scripts.TELVAFEN
{
    public class GBNHZbtnReward : MonoBehaviour
    {
        public int rewardType;
    }
}
