/*
 * Looks up a display name in the CultureNames global resources and falls back to the key itself
 * when no entry exists.
 */
using System.Web;

namespace FTWebControl
{
    public static class ResourceManager
    {
        public static string GetCultureSpecificNames(string strName)
        {
            return (string)HttpContext.GetGlobalResourceObject("CultureNames", strName) ?? strName;
        }
    }
}
