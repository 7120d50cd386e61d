// Stand-in for the product's sign-in service, which is not rebuilt here: puts the user that web.config names into the session.
using System.Configuration;
using System.Web;
using FT;

public class SignIn : IHttpModule
{
    public void Init(HttpApplication objApp)
    {
        objApp.PostAcquireRequestState += (sender, e) =>
        {
            if (objApp.Context.Session != null)
                SessionManager.GetLoggedinUser = new LoggedinUser { UserId = ConfigurationManager.AppSettings["SignInUserId"], GroupId = ConfigurationManager.AppSettings["SignInGroupId"], UserInfo = new UserInfo { WEBADMINConString = ConfigurationManager.ConnectionStrings["WEBADMIN"].ConnectionString } };
        };
    }

    public void Dispose()
    {
    }
}
