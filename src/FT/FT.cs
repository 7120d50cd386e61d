/*
 * Keeps the signed-in user in the ASP.NET session and appends log lines to a text file under
 * App_Data. Session access goes through HttpContext.Current, so these members work only while a
 * request with session state is running.
 */
using System;
using System.IO;
using System.Web;

namespace FT
{
    public class BasePage : System.Web.UI.Page
    {
    }

    public class UserInfo
    {
        public string WEBADMINConString;
    }

    public class LoggedinUser
    {
        public string UserId;
        public string GroupId;
        /// <summary>
        /// A new LoggedinUser starts with an empty UserInfo rather than null, so reading its
        /// connection string needs no null check on UserInfo.
        /// </summary>
        public UserInfo UserInfo = new UserInfo();
    }

    public static class SessionManager
    {
        public static LoggedinUser GetLoggedinUser
        {
            // The cast returns null when nothing is stored under the key yet, and throws if an
            // object of another type was stored there.
            get { return (LoggedinUser)HttpContext.Current.Session["LoggedinUser"]; }
            set { HttpContext.Current.Session["LoggedinUser"] = value; }
        }
    }

    public static class LogWriter
    {
        public static void WriteLog(string strPage, string strMethod, string strMessage, string strModule = "")
        {
            string strDir = Path.Combine(HttpRuntime.AppDomainAppPath, "App_Data");
            // CreateDirectory does nothing when the folder already exists, so it can run before
            // every append.
            Directory.CreateDirectory(strDir);
            // Each line reads timestamp | module | page | method | message; with the default empty
            // module the second field is blank.
            File.AppendAllText(Path.Combine(strDir, "FT.log"), string.Join(" | ", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), strModule, strPage, strMethod, strMessage) + Environment.NewLine);
        }
    }
}
