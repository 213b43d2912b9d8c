/*
 * Shared business-layer helpers: flags read from appSettings, an error log file, lookups in the
 * global Resource texts, and one SQLite query runner. Every query shown in the code goes through
 * DataAccess.Fill, which binds positional values and reports whether rows came back. Nothing here
 * keeps state of its own.
 */
using System;
using System.Configuration;
using System.Data;
using System.IO;
using System.Web;
using System.Web.Hosting;
using Mono.Data.Sqlite;
using FTInterfaces;

namespace FT.GenericBL
{
    public static class GenericConfigManager
    {
        public static bool IsAdminUser { get { return SessionManager.GetLoggedinUser.IsAdmin; } }
        /// <summary>
        /// Convert.ToBoolean turns a missing key's null into false. A value other than true or
        /// false, in any letter case, throws FormatException.
        /// </summary>
        public static bool BOND_ACTIVE_STATUS { get { return Convert.ToBoolean(ConfigurationManager.AppSettings["BOND_ACTIVE_STATUS"]); } }
        public static bool EXCEPTION_STACKTRACE_STATUS { get { return Convert.ToBoolean(ConfigurationManager.AppSettings["EXCEPTION_STACKTRACE_STATUS"]); } }
    }

    public static class ErrorLog
    {
        /// <summary>Appends the error to the file that the appSetting ERROR_LOG_PATH names.</summary>
        public static void WriteLog(string strPage, string strMethod, bool bWithStackTrace, Exception ex)
        {
            string strEntry = DateTime.Now.ToString("dd-MM-yyyy HH:mm:ss") + " " + strPage + " " + strMethod + ": " + ex.Message + Environment.NewLine;
            if (bWithStackTrace)
            {
                strEntry += ex.StackTrace + Environment.NewLine;
            }
            File.AppendAllText(HostingEnvironment.MapPath(ConfigurationManager.AppSettings["ERROR_LOG_PATH"]), strEntry);
        }
    }

    /// <summary>Texts from App_GlobalResources/Resource.resx.</summary>
    public static class ResourceManager
    {
        public static string GetCultureSpecificNames(string strName)
        {
            // A missing key yields the key itself, so the page shows the name rather than nothing.
            // MsgManager below returns null instead.
            return HttpContext.GetGlobalResourceObject("Resource", strName) as string ?? strName;
        }
    }

    public static class MsgManager
    {
        public static string GetMsgCodeValue(string strCode)
        {
            return HttpContext.GetGlobalResourceObject("Resource", strCode) as string;
        }
    }

    public static class DataAccess
    {
        /// <summary>
        /// Runs a query with the values as @p0, @p1, ...; ResponseStatus tells whether it found rows.
        /// </summary>
        public static GenericResponse Fill(string strConString, string strSql, params object[] values)
        {
            GenericResponse objResponse = new GenericResponse();
            objResponse.ResponseDataset = new DataSet();
            using (SqliteConnection con = new SqliteConnection(strConString))
            using (SqliteCommand cmd = new SqliteCommand(strSql, con))
            {
                // Values bind by position: Fill(con, sql, 5, "P") sets @p0 to 5 and @p1 to "P", so
                // the SQL must name its parameters this way.
                for (int i = 0; i < values.Length; i++)
                {
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                }
                new SqliteDataAdapter(cmd).Fill(objResponse.ResponseDataset);
            }
            // ResponseStatus looks only at the first result table; zero rows gives false.
            objResponse.ResponseStatus = objResponse.ResponseDataset.Tables[0].Rows.Count > 0;
            return objResponse;
        }
    }
}
