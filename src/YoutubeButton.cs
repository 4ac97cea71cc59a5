/*
 * Opens a fixed video channel page when the button is clicked.
 */
using UnityEngine;

public class YoutubeButton : MonoBehaviour {

    public void Click_YoutubeButton()
    {
        Application.OpenURL("https://www.youtube.com/channel/YOUR_CHANNEL_ID?sub_confirmation=1");
    }
}
