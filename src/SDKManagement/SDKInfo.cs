/*
 * What an SDK adapter reports about itself: its name, status and a message; and the report an
 * ISDKReporter hands to its callback.
 */
namespace SDKManagement
{
    public struct SDKInfo
    {
        public string name;
        public SDKStatus status;
        public string message;

        public SDKInfo(string name, SDKStatus status, string message)
        {
            this.name = name;
            this.status = status;
            this.message = message;
        }
    }

    public class SDKReport
    {
    }
}
