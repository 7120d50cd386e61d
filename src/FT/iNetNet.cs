/*
 * Converts day-month-year text to year-month-day form and logs exceptions through LogWriter.
 */
using System;
using System.Globalization;

namespace FT.iNetNet
{
    public static class CommonMethods
    {
        public static string ConvertToNormalDate(string strDate)
        {
            DateTime dtDate;
            // The parse is exact, so null, empty, slashes or a two-digit year all give an empty
            // string. Callers then treat that as no date filter.
            return DateTime.TryParseExact(strDate, "dd-MM-yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out dtDate) ? dtDate.ToString("yyyy-MM-dd") : "";
        }
    }

    public static class ErrorLog
    {
        public static void WriteLog(string strPage, string strMethod, string strStackTraceStatus, Exception ex)
        {
            // Only "Y" logs the full exception with its stack trace. Any other value, including
            // null, logs just the message.
            LogWriter.WriteLog(strPage, strMethod, strStackTraceStatus == "Y" ? ex.ToString() : ex.Message);
        }
    }
}
