// Stand-in for PaperPlaneTools.Alert (the alert a platform adapter shows); no members are used.
namespace PaperPlaneTools
{
    public class Alert
    {
    }
}
