// Stands in for Microsoft.AppCenter.Analytics.Analytics: the app only names the service when
// starting App Center.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
