/*
 * A batch of analytics events, passed to IAnalytics.InvokeEvents.
 */
namespace AnalyticsPack
{
    public class Ev
    {
    }
}
