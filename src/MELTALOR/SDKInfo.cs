/*
 * App keys of the SDKs, from the company's settings file (key sdk.<name>); empty when there is none.
 */
namespace MELTALOR
{
    public static class SDKInfo
    {
        public static string GetKey(string sdkName)
        {
            return CompanyInfo.Get("sdk." + sdkName);
        }
    }
}
