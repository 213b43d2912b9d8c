/*
 * Builds a landing page that lists IPO offers and, when enabled, bonds in two grids, each with
 * Apply and View links. Page_Load binds the IPO grid on the first request, then uses admin status,
 * the bond-active setting and the user's product mask to decide whether to bind the bond grid; for
 * admins it applies ACL limits afterwards. As each row binds, the RowDataBound handlers translate
 * headers, hide one of two code columns and reformat dates and codes. They enable Apply only when
 * both dates are present and the user's client type is listed. RowCreated stores each row's index
 * in its View link, and RowCommand turns that index back into a data key and redirects. Every
 * handler logs its exceptions and carries on, so a failure leaves the rest of the page rendering.
 */
using System;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using FTWebControl;
using FT;
using FTInterfaces;
using FT.GenericBL;
using FT.IPOBL;

/// <summary>
/// Inherits IsInactiveUser and ShowCustomizedErrorMessage from FT.BasePage.
/// </summary>
public class IPO_frmLandingPage : FT.BasePage
{
    protected FTWebLabel lblIPO;
    protected FTWebLinkButton lnkIPO;
    protected GridView grdIPOList;
    protected HtmlGenericControl divIPO;
    protected FTWebLabel lblMsgIPO;
    protected FTWebLabel lblBond;
    protected FTWebLinkButton lnkBond;
    protected GridView grdBond;
    protected HtmlGenericControl divBond;
    protected FTWebLabel lblMsgBond;
    protected HtmlForm frmLandingPage;

    /// <summary>
    /// CommandName given to enabled Apply links; both RowCommand handlers compare against the
    /// literal "Apply", so the two must stay equal.
    /// </summary>
    public String strApplyCol = "Apply";
    /// <summary>
    /// Offset added to a non-admin's IPO open time in grdIPOList_RowDataBound; being static, it is
    /// shared by every request in the application domain.
    /// </summary>
    private static int intHours = 0;
    private static int intMinutes = 0;

    /// <summary>
    /// Column index of the Apply link in both grids; SetACLRestrictions and both RowDataBound
    /// handlers rely on it.
    /// </summary>
    public int iApplyIdx =0;
    /// <summary>
    /// Refreshed from the ACL on each bond data row in grdBond_RowDataBound.
    /// </summary>
    public bool bIsAllowedBondView = false;
    protected void Page_Load(object sender, EventArgs e)
    {
        
        try
        {
            // Binding and visibility are set only on the first request; postbacks reach the click
            // and command handlers with the grids as they were bound.
            if (!Page.IsPostBack)
            {
                // Bound before the ACL step, because SetACLRestrictions walks the rows this
                // binding creates.
                GetPastPrFutureIPO("C");

                //Hiding the bond list by default
                grdBond.Visible = false;
                lblBond.Visible = false;
                lnkBond.Visible = false;
                // GetPastPrFutureBond turns this label back on when its lookup fails.
                lblMsgBond.Visible = false;
                // Admins skip the product-mask check but get ACL limits on the Apply columns and
                // the IPO View links instead. Non-admins never reach SetACLRestrictions.
                if (GenericConfigManager.IsAdminUser == true)
                {

                    if (GenericConfigManager.BOND_ACTIVE_STATUS == true)
                    {
                        grdBond.Visible = true;
                        lblBond.Visible = true;
                        lnkBond.Visible = true;
                        this.GetPastPrFutureBond("C");
                    }
                    SetACLRestrictions();
                

                }
                else
                {
                    // Bit value 8 of the product mask enables bonds: a mask of 12 has it (12 & 8 =
                    // 8), a mask of 4 does not (4 & 8 = 0).
                    int intProductAllowed = GetProductAllowed();
                    if (GenericConfigManager.BOND_ACTIVE_STATUS == true && (intProductAllowed & 8) == 8)
                    {
                        grdBond.Visible = true;
                        lblBond.Visible = true;
                        lnkBond.Visible = true;
                        this.GetPastPrFutureBond("C");
                    }
                }
                // Inactive non-admins still see both lists but cannot follow the links to the full
                // IPO and bond lists.
                if (GenericConfigManager.IsAdminUser == false && IsInactiveUser)
                {
                    lnkIPO.Enabled = false;
                    lnkBond.Enabled = false;
                }
            }
        }
        catch (Exception ex)
        {
            // The exception is logged with the stack-trace setting and not rethrown, so whatever
            // was set up before the failure still renders.
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "Page_Load", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    /// <summary>
    /// The Apply columns and the View links of the IPO rows, bound before this runs, are set here.
    /// View on bond rows is checked per row in grdBond_RowDataBound.
    /// </summary>
    private void SetACLRestrictions()
    {
        bool bIsAllowedIPOView = FT.ACLManager.IsACLAllowed((int)Feature.VIEWIPO);
        bool bIsAllowedIPOApply = FT.ACLManager.IsACLAllowed((int)Feature.APPLYIPO);
        bool bIsAllowedBondApply = FT.ACLManager.IsACLAllowed((int)Feature.APPLYBOND);
        bool bIsAllowedIPOLink = FT.ACLManager.IsACLAllowed((int)Feature.IPOSERIALNOLINK);
        bool bIsAllowedBondLink = FT.ACLManager.IsACLAllowed((int)Feature.BONDSERIALNOLINK);

        // Hiding the whole column overrides whatever Apply text each row got during binding.
        grdIPOList.Columns[iApplyIdx].Visible = bIsAllowedIPOApply;

        grdBond.Columns[iApplyIdx].Visible = bIsAllowedBondApply;         

        // Replaces the Enabled = true that grdIPOList_RowDataBound gives every View link, so this
        // must run after binding.
        foreach (GridViewRow gvrIPO in grdIPOList.Rows)
        {
            ((LinkButton)gvrIPO.FindControl("lnkView")).Enabled = bIsAllowedIPOView;
        }
    }

    private int GetProductAllowed()
    {
        // Loads the user by the session's user and group ids; Page_Load reads ProductsAllowed as a
        // bit mask.
        FT.UserBL.User objUser = new FT.UserBL.User(FT.SessionManager.GetLoggedinUser.UserId, FT.SessionManager.GetLoggedinUser.GroupId);
        return objUser.ProductsAllowed;
    }
    public void GetPastPrFutureIPO(string strMode)
    {
        try
        {
            // Requests offers for the given mode with location code 1; Page_Load passes "C".
            GenericResponse objresponse = FT.IPOBL.Transaction.GetPastPrFutureIPO(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strMode, 1);

            // A successful response with zero rows still binds an empty grid and keeps the
            // container visible; only a failed or dataset-less response shows the message label
            // instead.
            if (objresponse.ResponseDataset != null && objresponse.ResponseStatus == true)
            {
                grdIPOList.DataSource = objresponse.ResponseDataset.Tables[0];
                grdIPOList.DataBind();
                // With four or more rows the container gets a fixed height of 135px; with three or
                // fewer it keeps its own size.
                if (objresponse.ResponseDataset.Tables[0].Rows.Count > 3)
                {
                    divIPO.Style.Add("height", "135px");
                }

            }
            else
            {
                divIPO.Visible = false;
                lblMsgIPO.Visible = true;
            }

        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "GetPastPrFutureIPO", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    public void GetPastPrFutureBond(string strMode)
    {
        try
        {
            // Same location code that GetPastPrFutureIPO passes as a literal.
            int intLocationCode = 1;
            GenericResponse objresponse = FT.IPOBL.Bond.GetPastPrFutureBond(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strMode, intLocationCode);

            if (objresponse.ResponseDataset != null && objresponse.ResponseStatus == true)
            {
                grdBond.DataSource = objresponse.ResponseDataset.Tables[0];
                grdBond.DataBind();
                // Same rule as the IPO list, with a 90px height once there are more than three
                // bonds.
                if (objresponse.ResponseDataset.Tables[0].Rows.Count > 3)
                {
                    divBond.Style.Add("height", "90px");
                }
            }
            else
            {
                divBond.Visible = false;
                lblMsgBond.Visible = true;
            }

        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "GetPastPrFutureBond", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void grdIPOList_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            string strOpenDt = string.Empty;
            DateTime dtIpoOpenDate;
            string strUIOpenDt = string.Empty;

            string strClosingDt = string.Empty;
            DateTime dtIpoClosingDate;
            string strUIClosingDt = string.Empty;

            // Each header caption is replaced by its culture-specific name, looked up by its
            // current text.
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int cnt = 0; cnt < e.Row.Cells.Count; cnt++)
                {
                    e.Row.Cells[cnt].Text = FT.GenericBL.ResourceManager.GetCultureSpecificNames(e.Row.Cells[cnt].Text);
                }
            }

            // Every row except pager and empty-data rows, the header included, hides one of cells
            // 2 and 3 with CSS so the columns stay aligned: admins lose cell 2, others lose cell
            // 3.
            if (e.Row.RowType == DataControlRowType.Pager || e.Row.RowType == DataControlRowType.EmptyDataRow)
            {
            }
            else
            {
                if (GenericConfigManager.IsAdminUser == true)
                {
                    e.Row.Cells[2].Style.Add("display", "none");
                }
                else
                {
                    e.Row.Cells[3].Style.Add("display", "none");
                }
            }

            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                string strFlag = e.Row.Cells[4].Text;
                
                // GetHashCode on an enum value returns its underlying number, so the cell text is
                // matched against that number as a string; any value that is neither IPO nor FPO
                // shows as OFS.
                if (strFlag == FTEnums.OfferType.IPO.GetHashCode().ToString())
                {
                    e.Row.Cells[4].Text = "IPO";
                }
                else if (strFlag == FTEnums.OfferType.FPO.GetHashCode().ToString())
                {
                    e.Row.Cells[4].Text = "FPO";
                }
                else
                {
                    e.Row.Cells[4].Text = "OFS";
                }

                // Cell 6 holds the open date and cell 5 the closing date.
                strOpenDt = e.Row.Cells[6].Text.Trim();
                strClosingDt = e.Row.Cells[5].Text.Trim();

                string strIPOCode = e.Row.Cells[1].Text.Trim();

                if (DateTime.TryParse(strOpenDt, out dtIpoOpenDate))
                {

                    // Only the open time is shifted, and only for non-admins; the closing time is
                    // never shifted.
                    if (GenericConfigManager.IsAdminUser == false)
                    {
                        dtIpoOpenDate = dtIpoOpenDate.AddHours(intHours);
                        dtIpoOpenDate = dtIpoOpenDate.AddMinutes(intMinutes);
                    }

                    strUIOpenDt = dtIpoOpenDate.ToString("dd-MM-yyyy");
                }
                else
                {
                    // Text that does not parse, such as the "&nbsp;" of an empty field, is kept as
                    // it is.
                    strUIOpenDt = strOpenDt;
                }

                if (DateTime.TryParse(strClosingDt, out dtIpoClosingDate))
                {
                    strUIClosingDt = dtIpoClosingDate.ToString("dd-MM-yyyy");
                }
                else
                {
                    strUIClosingDt = strClosingDt;
                }

                // A parsed date shows as dd-MM-yyyy HH:mm:ss; after a failed parse the out value
                // is DateTime's default, so the raw text is followed by 00:00:00.
                e.Row.Cells[6].Text = strUIOpenDt + " " + dtIpoOpenDate.ToString("HH:mm:ss");
                e.Row.Cells[5].Text = strUIClosingDt + " " + dtIpoClosingDate.ToString("HH:mm:ss");

                bool bIsClientTypeVerified = true;
                if (GenericConfigManager.IsAdminUser == false)
                {
                    // Non-admins must have their client type listed for this IPO; admins always
                    // pass this test.
                    bIsClientTypeVerified = this.VerifyClientType(strIPOCode);
                }
                // A GridView renders an empty bound field as "&nbsp;". Text that did not parse as
                // a date stays that way, so a row without both dates gets no Apply link.
                if ((strUIOpenDt != "&nbsp;" && strUIClosingDt != "&nbsp;") && bIsClientTypeVerified != false)
                {
                    LinkButton lnkApply = (LinkButton)e.Row.Cells[iApplyIdx].FindControl("lnkApply");
                    // Inactive users get an empty, disabled link even on an eligible row.
                    if (IsInactiveUser)
                    {
                        lnkApply.Text = "";
                        lnkApply.Enabled = false;
                    }
                    else
                    {
                         lnkApply.CommandName = strApplyCol;
                         // The row index travels as the command argument and grdIPOList_RowCommand
                         // turns it back into a data key.
                         lnkApply.CommandArgument = e.Row.RowIndex.ToString();
                         lnkApply.Text = "Apply";
                    }
                }
                else
                {
                    LinkButton lnkApply = (LinkButton)e.Row.Cells[iApplyIdx].FindControl("lnkApply");
                    lnkApply.Text = "";
                    lnkApply.Enabled = false;
                }

                // A price type that is empty or not a number parses as 0 and shows as empty.
                int intPriceType;
                int.TryParse(e.Row.Cells[9].Text.Trim(), out intPriceType);
                if (intPriceType == 2)
                {
                    e.Row.Cells[9].Text = "Fixed";
                }
                else if (intPriceType == 1)
                {
                    e.Row.Cells[9].Text = "Book Building";
                }
                else
                {
                    e.Row.Cells[9].Text = string.Empty;
                }
                LinkButton lnkView = (LinkButton)e.Row.FindControl("lnkView");
                // The View link takes the text of cell 2, the column hidden from admins above.
                lnkView.Text = e.Row.Cells[2].Text;
                  // For admins, SetACLRestrictions later disables this when VIEWIPO is not
                  // allowed; non-admins keep it enabled.
                  lnkView.Enabled = true;
            }
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "grdIPOList_RowDataBound", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void grdIPOList_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {

            // CommandArgument holds the row index set during RowDataBound or RowCreated, used to
            // pick the row's data key.
            int Index = Convert.ToInt32(e.CommandArgument);
            GridView gv = (GridView)sender;
            DataKey data = gv.DataKeys[Index];
            // The grid's data keys must include sIPOCode and nOfferType; a missing key throws, and
            // the exception is only logged.
            string strIPOCode =data["sIPOCode"].ToString().ToUpper() ;
            string strOfferType = data["nOfferType"].ToString(); 

            // The commands are tested with separate ifs, but a command carries one name, so at
            // most one redirect runs.
            if (e.CommandName == "View")
            {
                // Passing false to Redirect lets the page finish instead of ending the response
                // with a thread abort.
                Response.Redirect("../Admin/IPO/frmIssueMaster.aspx?Mode=V&IPOCode=" + strIPOCode + "&Page=frmLandingPage.aspx&OfferType=" + strOfferType, false);
            }
            if (e.CommandName == "Apply")
            {
                // Buy-back offers need a client UCC record for non-admins: without it the IPO33
                // message is shown and no redirect happens. Admins, and every other offer type, go
                // straight to the bid page.
                if(strOfferType == FTEnums.OfferType.BuyBack.GetHashCode().ToString())
                {
                    if (GenericConfigManager.IsAdminUser == false)
                    {
                        UserDetails objUsr = new UserDetails(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
                        GenericResponse objResponse = objUsr.GetClientUCCDetails(FT.SessionManager.GetLoggedinUser.UserId, FT.SessionManager.GetLoggedinUser.GroupId,FT.SessionManager.GetLoggedinUser.UserInfo.WEBADMINConString);
                        if(!objResponse.ResponseStatus)
                            ShowCustomizedErrorMessage(MsgManager.GetMsgCodeValue("IPO33"), Page, GetType());
                        else
                            Response.Redirect("frmBidTransactionNew.aspx?IPOCode=" + strIPOCode + "&BidMode=1&Page=frmLandingPage.aspx&OfferType=" + strOfferType + "&Revision=N", false);
                    }
                    else
                        Response.Redirect("frmBidTransactionNew.aspx?IPOCode=" + strIPOCode + "&BidMode=1&Page=frmLandingPage.aspx&OfferType=" + strOfferType + "&Revision=N", false);
                }
                else
                    Response.Redirect("frmBidTransactionNew.aspx?IPOCode=" + strIPOCode + "&BidMode=1&Page=frmLandingPage.aspx&OfferType=" + strOfferType + "&Revision=N", false);
            }

        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "grdIPOList_RowCommand", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void grdIPOList_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Runs whenever rows are created, on postbacks too, so the View link has its row
                // index before RowCommand reads it.
                LinkButton lnkView = (LinkButton)e.Row.Cells[3].FindControl("lnkView");
                lnkView.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }

        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "grdIPOList_RowCreated", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }

    }

    protected void grdIPOList_RowEditing(Object sender, GridViewEditEventArgs e)
    {
        // Cancelling keeps the grid out of edit mode for any Edit command.
        e.Cancel = true;
    }

    protected void grdBond_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            string strOpenDt = string.Empty;
            DateTime dtBondOpenDate;
            string strUIOpenDt = string.Empty;

            string strClosingDt = string.Empty;
            DateTime dtBondClosingDate;
            string strUIClosingDt = string.Empty;
            if (e.Row.RowType == DataControlRowType.Header)
            {
                for (int cnt = 0; cnt < e.Row.Cells.Count; cnt++)
                {
                    e.Row.Cells[cnt].Text = FT.GenericBL.ResourceManager.GetCultureSpecificNames(e.Row.Cells[cnt].Text);
                }
            }
            if (e.Row.RowType == DataControlRowType.Pager || e.Row.RowType == DataControlRowType.EmptyDataRow)
            {
            }
            else
            {
                if (GenericConfigManager.IsAdminUser == true)
                {
                    e.Row.Cells[2].Style.Add("display", "none");
                }
                else
                {
                    e.Row.Cells[3].Style.Add("display", "none");
                }
            }
            
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // In the bond grid the open date is cell 5 and the closing date cell 4, one column
                // left of the IPO grid, and no time offset applies.
                strOpenDt = e.Row.Cells[5].Text.Trim();
                strClosingDt = e.Row.Cells[4].Text.Trim();
                
                

                if (DateTime.TryParse(strOpenDt, out dtBondOpenDate))
                {
                    strUIOpenDt = dtBondOpenDate.ToString("dd-MM-yyyy");
                }
                else
                {
                    strUIOpenDt = strOpenDt;
                }

                if (DateTime.TryParse(strClosingDt, out dtBondClosingDate))
                {
                    strUIClosingDt = dtBondClosingDate.ToString("dd-MM-yyyy");
                }
                else
                {
                    strUIClosingDt = strClosingDt;
                }

               // As in the IPO grid, unparsed text keeps its raw form followed by 00:00:00.
               e.Row.Cells[5].Text = strUIOpenDt + " " + dtBondOpenDate.ToString("HH:mm:ss");
               e.Row.Cells[4].Text = strUIClosingDt + " " + dtBondClosingDate.ToString("HH:mm:ss");

                bool bIsClientTypeVerified = true;
                string strBondCode = e.Row.Cells[1].Text.Trim();
                if (GenericConfigManager.IsAdminUser == false)
                {
                    bIsClientTypeVerified = this.VerifyClientTypeForBonds(strBondCode);
                }

                // The same "&nbsp;" and client-type test as the IPO grid decides whether this
                // row's Apply link is live.
                if ((strUIOpenDt != "&nbsp;" && strUIClosingDt != "&nbsp;") && bIsClientTypeVerified != false)
                {
                    LinkButton lnkApply = (LinkButton)e.Row.Cells[iApplyIdx].FindControl("lnkApply");
                    if (IsInactiveUser)
                    {
                        lnkApply.Text = "";
                        lnkApply.Enabled = false;
                    }
                    else
                    {
                        lnkApply.CommandName = strApplyCol;
                        lnkApply.CommandArgument = e.Row.RowIndex.ToString();
                        lnkApply.Text = "Apply";
                    }

                }
                else
                {
                    LinkButton lnkApply = (LinkButton)e.Row.Cells[iApplyIdx].FindControl("lnkApply");
                    lnkApply.Text = "";
                    lnkApply.Enabled = false;
                   
                } 

                // Checked on every row and for every user, unlike the IPO grid, whose View links
                // are limited only for admins in SetACLRestrictions.
                bIsAllowedBondView = FT.ACLManager.IsACLAllowed((int)Feature.VIEWBOND);

                LinkButton lnkView = (LinkButton)e.Row.FindControl("lnkView");
                lnkView.Text = e.Row.Cells[2].Text;
                if (bIsAllowedBondView == false)
                {
                    lnkView.Enabled = false;
                }
    }
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "grdBond_RowDataBound", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    protected void grdBond_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {
            // The bond grid's data keys must include sBondCode; no offer type is read for bonds.
            int Index = Convert.ToInt32(e.CommandArgument);
            GridView gv = (GridView)sender;
            DataKey data = gv.DataKeys[Index];
            string strBondCode = data["sBondCode"].ToString().ToUpper();
            if (e.CommandName == "View")
            {
                Response.Redirect("../Admin/IPO/frmBondMaster.aspx?Mode=V&BondCode=" + strBondCode + "&Page=frmLandingPage.aspx", false);
            }
            if (e.CommandName == "Apply")
            {
                // The bond bid page gets only the bond code, bid mode and return page, with no
                // offer type or revision flag.
                Response.Redirect("frmBondBidTransactionNew.aspx?BondCode=" + strBondCode + "&BidMode=1&Page=frmLandingPage.aspx", false);
            }
        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "grdBond_RowCommand", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    
    protected void grdBond_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                // Stores the row index in the View link, found through cell 4 here and through
                // cell 3 in the IPO grid.
                LinkButton lnkView = (LinkButton)e.Row.Cells[4].FindControl("lnkView");
                lnkView.CommandArgument = Convert.ToString(e.Row.RowIndex);
            }

        }
        catch (Exception ex)
        {
            FT.GenericBL.ErrorLog.WriteLog("frmLandingPage.aspx", "grdBond_RowCreated", FT.GenericBL.GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }

    }
    protected void grdBond_RowEditing(Object sender, GridViewEditEventArgs e)
    {
        // As with the IPO grid, any Edit command is refused.
        e.Cancel = true;
    }
    
    /// <summary>
    /// Works like VerifyClientType, matching whole tokens, but reads only the first row. Any
    /// failure or empty result returns false, so the Apply link is hidden.
    /// </summary>
    private bool VerifyClientTypeForBonds(string strBondCode)
    {
        bool bResult = true;
        string strResponse = string.Empty;

        GenericResponse objResponse = FT.IPOBL.Bond.GetClientTypeforBond(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strBondCode);
        if (objResponse.ResponseDataset != null && objResponse.ResponseStatus && objResponse.ResponseDataset.Tables[0].Rows.Count > 0)
        {
            UserDetails objDetails = new UserDetails(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            // Fills the logged-in user's details, including the ClientType matched below; this
            // runs once per call, so once per bond row for a non-admin.
            objDetails.GetRegisteredClientDetails(FT.SessionManager.GetLoggedinUser.UserId, FT.SessionManager.GetLoggedinUser.GroupId, FT.SessionManager.GetLoggedinUser.UserInfo.OMConString, FT.SessionManager.GetLoggedinUser.UserInfo.PGWDBConString, "");

            strResponse = objResponse.ResponseDataset.Tables[0].Rows[0][0].ToString();
            // Only the first row is tested, as whole tokens: ClientType "1" does not match "12".
            if (!("," + strResponse + ",").Contains("," + objDetails.ClientType + ","))
            {
                bResult = false;
            }
        }
        else
        {
             bResult = false;
        }
        return bResult;
    }

    /// <summary>
    /// Returns true only when some row of the IPO's client-type list contains the user's ClientType
    /// as a whole comma-separated token. A failed, dataset-less or empty response returns false,
    /// which hides the Apply link.
    /// </summary>
    private bool VerifyClientType(string strIPOCode)
    {
        bool bResult = true;
        string strResponse = string.Empty;

        GenericResponse objResponse = FT.IPOBL.Transaction.GetClientTypeforIPO(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString, strIPOCode);
        if (objResponse.ResponseDataset != null && objResponse.ResponseStatus && objResponse.ResponseDataset.Tables[0].Rows.Count > 0)
        {
            UserDetails objDetails = new UserDetails(FT.SessionManager.GetLoggedinUser.UserInfo.IPOWEBConString);
            // Fetched once per call, so once per IPO data row for a non-admin.
            objDetails.GetRegisteredClientDetails(FT.SessionManager.GetLoggedinUser.UserId, FT.SessionManager.GetLoggedinUser.GroupId, FT.SessionManager.GetLoggedinUser.UserInfo.OMConString, FT.SessionManager.GetLoggedinUser.UserInfo.PGWDBConString, "");

            bool bIsClientTypeListed = false;
            // Example: rows "2" and "1,3" with ClientType 3: ",2," has no ",3,", but ",1,3," does,
            // so the loop stops with a match.
            for (int i = 0; i < objResponse.ResponseDataset.Tables[0].Rows.Count; i++)
            {
                strResponse = objResponse.ResponseDataset.Tables[0].Rows[i][0].ToString();
                strResponse = "," + strResponse + ",";
                if (strResponse.Contains("," + objDetails.ClientType + ","))
                {
                    bIsClientTypeListed = true;
                    break;
                }
            }
            
            if (!bIsClientTypeListed)
            {
                bResult = false;
            }
        }
        else
        {
             bResult = false;
        }
        return bResult;
    }

    protected void lnkIPO_Click(object sender, EventArgs e)
    {
        // Page_Load disables this link for inactive non-admins.
        Response.Redirect("frmIPOList.aspx", false);
    }

    protected void lnkBond_Click(object sender, EventArgs e)
    {
        Response.Redirect("frmBondList.aspx", false);
    }
    protected void lnkFPO_Click(object sender, EventArgs e)
    {
    }    
}
