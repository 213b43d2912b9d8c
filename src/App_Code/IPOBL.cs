using FT.GenericBL;
using FTInterfaces;

namespace FT.IPOBL
{
    public static class Transaction
    {
        /// <summary>
        /// Condition on dtOpenDate and dtCloseDate for mode @p1: P past (closed), F future (opening
        /// later), C current, that is neither wholly past nor wholly future, so a missing date keeps it.
        /// </summary>
        internal const string PeriodCondition = "CASE @p1 WHEN 'P' THEN dtCloseDate < datetime('now', 'localtime') WHEN 'F' THEN dtOpenDate > datetime('now', 'localtime') "
            + "ELSE IFNULL(dtCloseDate >= datetime('now', 'localtime'), 1) AND IFNULL(dtOpenDate <= datetime('now', 'localtime'), 1) END";

        public static GenericResponse GetPastPrFutureIPO(string strConString, string strMode, int intLocationCode)
        {
            return DataAccess.Fill(strConString, "SELECT sIPOCode, sIssueName, nOfferType, dtCloseDate, dtOpenDate, nMinPrice, nMaxPrice, nPriceType FROM IPOMaster WHERE nLocationCode = @p0 AND " + PeriodCondition + " ORDER BY dtCloseDate", intLocationCode, strMode);
        }

        /// <summary>Rows whose first column is a comma list of the client types that may apply.</summary>
        public static GenericResponse GetClientTypeforIPO(string strConString, string strIPOCode)
        {
            return DataAccess.Fill(strConString, "SELECT sClientTypes FROM IPOClientType WHERE sIPOCode = @p0", strIPOCode);
        }
    }

    public static class Bond
    {
        public static GenericResponse GetPastPrFutureBond(string strConString, string strMode, int intLocationCode)
        {
            return DataAccess.Fill(strConString, "SELECT sBondCode, sBondName, dtCloseDate, dtOpenDate FROM BondMaster WHERE nLocationCode = @p0 AND " + Transaction.PeriodCondition + " ORDER BY dtCloseDate", intLocationCode, strMode);
        }

        public static GenericResponse GetClientTypeforBond(string strConString, string strBondCode)
        {
            return DataAccess.Fill(strConString, "SELECT sClientTypes FROM BondMaster WHERE sBondCode = @p0", strBondCode);
        }
    }

    /// <summary>A client's registration and UCC details.</summary>
    public class UserDetails
    {
        public string ClientType { get; private set; }

        public UserDetails(string strConString)
        {
        }

        /// <summary>Fills ClientType from the client's registration in the OM database.</summary>
        public GenericResponse GetRegisteredClientDetails(string strUserId, int intGroupId, string strOMConString, string strPGWDBConString, string strClientCode)
        {
            GenericResponse objResponse = DataAccess.Fill(strOMConString, "SELECT sClientType FROM ClientMaster WHERE sUserId = @p0", strUserId);
            if (objResponse.ResponseStatus)
            {
                ClientType = objResponse.ResponseDataset.Tables[0].Rows[0]["sClientType"].ToString();
            }
            return objResponse;
        }

        /// <summary>The client's UCC record; ResponseStatus is false when there is none.</summary>
        public GenericResponse GetClientUCCDetails(string strUserId, int intGroupId, string strWEBADMINConString)
        {
            return DataAccess.Fill(strWEBADMINConString, "SELECT * FROM ClientUCC WHERE sUserId = @p0", strUserId);
        }
    }
}
