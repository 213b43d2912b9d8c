using System;
using System.Web;
using System.Web.UI;
using FT.GenericBL;
using FT.UserBL;

namespace FT
{
    /// <summary>
    /// Base of the product's pages: the signed-in user's state and messages to the user.
    /// </summary>
    public class BasePage : Page
    {
        public bool IsInactiveUser
        {
            get { return !SessionManager.GetLoggedinUser.IsActive; }
        }

        public void ShowCustomizedErrorMessage(string strMessage, Page page, Type type)
        {
            page.ClientScript.RegisterStartupScript(type, "FTErrorMessage", "alert(" + HttpUtility.JavaScriptStringEncode(strMessage, true) + ");", true);
        }
    }

    public static class SessionManager
    {
        /// <summary>
        /// The user that the sign-in service hands on as REMOTE_USER, loaded on first use and kept in
        /// the session.
        /// </summary>
        public static User GetLoggedinUser
        {
            get
            {
                HttpContext context = HttpContext.Current;
                User objUser = context.Session["LoggedinUser"] as User;
                if (objUser == null)
                {
                    objUser = new User(context.Request.ServerVariables["REMOTE_USER"], null);
                    context.Session["LoggedinUser"] = objUser;
                }
                return objUser;
            }
        }
    }

    public static class ACLManager
    {
        /// <summary>Whether the signed-in user's group has the feature.</summary>
        public static bool IsACLAllowed(int intFeatureId)
        {
            User objUser = SessionManager.GetLoggedinUser;
            return DataAccess.Fill(objUser.UserInfo.WEBADMINConString, "SELECT 1 FROM GroupFeature WHERE nGroupId = @p0 AND nFeatureId = @p1", objUser.GroupId, intFeatureId).ResponseStatus;
        }
    }
}
