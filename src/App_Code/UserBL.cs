/*
 * Loads the signed-in user's record once, at construction, from UserMaster in the WEBADMIN
 * database, and exposes the Web.config connection strings that the business calls are given.
 * SessionManager keeps the resulting User in the session, so later changes to UserMaster are not
 * seen until a new session starts.
 */
using System;
using System.Configuration;
using System.Data;
using FT.GenericBL;

namespace FT.UserBL
{
    /// <summary>The connection strings of Web.config.</summary>
    public class UserInfo
    {
        /// <summary>
        /// Each property reads Web.config on every call. A missing name makes the indexer return
        /// null, and the property then throws.
        /// </summary>
        public string IPOWEBConString { get { return ConfigurationManager.ConnectionStrings["IPOWEB"].ConnectionString; } }
        public string WEBADMINConString { get { return ConfigurationManager.ConnectionStrings["WEBADMIN"].ConnectionString; } }
        public string OMConString { get { return ConfigurationManager.ConnectionStrings["OM"].ConnectionString; } }
        public string PGWDBConString { get { return ConfigurationManager.ConnectionStrings["PGWDB"].ConnectionString; } }
    }

    /// <summary>A user's record from UserMaster.</summary>
    public class User
    {
        public string UserId { get; private set; }
        public int GroupId { get; private set; }
        public bool IsAdmin { get; private set; }
        public bool IsActive { get; private set; }
        /// <summary>Bit mask of the products the user may use; 8 is bonds.</summary>
        public int ProductsAllowed { get; private set; }
        public UserInfo UserInfo { get; private set; }

        /// <summary>Reads the user's record; a null group takes the user's own group.</summary>
        public User(string strUserId, int? intGroupId)
        {
            UserInfo = new UserInfo();
            // Rows[0] assumes a match: a user id without a UserMaster row makes the constructor
            // throw before the other fields are set.
            DataRow row = DataAccess.Fill(UserInfo.WEBADMINConString, "SELECT sUserId, nGroupId, bIsAdmin, bIsActive, nProductsAllowed FROM UserMaster WHERE sUserId = @p0 AND nGroupId = IFNULL(@p1, nGroupId)", strUserId, intGroupId).ResponseDataset.Tables[0].Rows[0];
            UserId = row["sUserId"].ToString();
            GroupId = Convert.ToInt32(row["nGroupId"]);
            IsAdmin = Convert.ToBoolean(row["bIsAdmin"]);
            IsActive = Convert.ToBoolean(row["bIsActive"]);
            ProductsAllowed = Convert.ToInt32(row["nProductsAllowed"]);
        }
    }
}
