// Stand-in for the ad SDK's ad display: Show only logs that an ad would show; none is ever shown.
using UnityEngine;

public class GBNHZshow : MonoBehaviour
{
    public void Show()
    {
        Debug.Log("GBNHZshow: an ad would show here (none is shown)");
    }
}
