/*
 * Shows the logged-in user's sent mails in a grid, which can be filtered by subject category or by
 * date range. On the first request it fills the subject dropdown and binds the unfiltered list.
 * Each filter handler rebinds through GetSentItemsDetails and records the active filter in
 * hdFilterId, so paging can run the same query again. Row events hide the third cell, copy its
 * text into the lnkView button and store the row index as the button's argument. RowCommand uses
 * that index to find the nID data key and opens the compose page in view mode, carrying the Count
 * query value shown in lblCount.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using FTWebControl;
using System.Data;
using FT.GenericBL;
using FT.TradingBL;
using FT.iNetNet;

public partial class UserInfo_FrmViewClientSentItems : FT.BasePage
{
    /// <summary>
    /// Index of the grid column hidden on each data row; being static, it is shared by every
    /// instance of the page.
    /// </summary>
    static int VAL_ID = 0;

    /// <summary>
    /// Public so it can be read from outside the class; it is reassigned on every request,
    /// including postbacks.
    /// </summary>
    public string strPageTitle = string.Empty;

    #region ===========PAGE LOAD EVENT HANDLING==============
    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            this.strPageTitle = "Sent Mails";
            // The culture-specific lookup replaces the literal assigned on the previous line.
            this.strPageTitle = ResourceManager.GetCultureSpecificNames("Sent Mails");
            // The query value is HTML-encoded before it is shown; GetCountForUrl decodes it again
            // when building outgoing links. A missing or empty Count leaves the label in its
            // markup state.
            if (Request.QueryString["Count"] != "" && (Request.QueryString["Count"] != null))
            {
                lblCount.Visible = true;
                lblCount.Text = HttpUtility.HtmlEncode(Request.QueryString["Count"]);
            }
            // Initial state is set only on the first request; on postbacks the hidden fields keep
            // the values posted back from the browser.
            if (!IsPostBack)
            {
                hdFilterId.Value = string.Empty;
                hdDate.Value = DateTime.Now.ToString("dd-MM-yyyy");
                BindSubjectDropDown();
                GetSentItemsDetails(null, null, "");


            }
        }
        catch (Exception ex)
        {
            //BLOCK: To Handle the exceptions occures during page load event
            FT.LogWriter.WriteLog("FrmViewClientSentItems.aspx", "Page_Load", ex.ToString(), "Inbox");
        }
    }
    #endregion

    #region ============METHOD TO BIND SUBJECT DROP DOWN===
    private void BindSubjectDropDown()
    {
        try
        {
            FT.TradingBL.MyMailbox objMailBox = new MyMailbox(FT.SessionManager.GetLoggedinUser.UserInfo.WEBADMINConString);
            GenericResponse objSubject = objMailBox.GetSubjectCategory();

            // When no categories come back, nothing is bound and no "Select" item is added.
            if (objSubject.ResponseDataset.Tables[0].Rows.Count > 0)
            {
                ddlSubjectFilter.DataSource = objSubject.ResponseDataset.Tables[0];
                ddlSubjectFilter.DataTextField = "sSubCategoryName";
                ddlSubjectFilter.DataValueField = "nSubCategoryId";
                ddlSubjectFilter.DataBind();
                // Inserted after DataBind so binding does not remove it; index 0 with value "0"
                // means no subject filter in the handlers below.
                ddlSubjectFilter.Items.Insert(0, new ListItem("Select", "0"));
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("FrmViewClientSentItems", "BindSubjectDropDown", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }

    #endregion
    #region ============DROP DOWN SELECTED INDEX CHANGE==========
    protected void ddlSubjectFilter_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            // Choosing the "Select" placeholder lists all sent mails by passing an empty subject
            // id.
            if (ddlSubjectFilter.SelectedIndex != 0)
            {
                string subjectCategoryId = ddlSubjectFilter.SelectedValue;
                GetSentItemsDetails(null, null, subjectCategoryId);
                // Recorded so PageIndexChanging can query by subject again.
                hdFilterId.Value = "Subject";
            }
            else
            {
                GetSentItemsDetails(null, null, "");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("FrmViewClientSentItems.aspx", "ddlSubjectFilter_SelectedIndexChanged", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion
    #region ============INBOX LINK BUTTON CLICK============
    protected void lnkInbox_Click(object sender, EventArgs e)
    {
        Response.Redirect("frmMyMailBox.aspx", false);
    }
    #endregion
    #region =============COMPOSE LINK BUTTON CLICK===========
    protected void lnkCompose_Click(object sender, EventArgs e)
    {
        Response.Redirect("frmComposeMail.aspx?ID=&FormId=Compose&Sub=&Count=" + GetCountForUrl(), false);
    }
    #endregion
    #region ==============SENT ITEMS LINK BUTTON CLICK==========
    protected void lnkSentMails_Click(object sender, EventArgs e)
    {
        Response.Redirect("FrmViewClientSentItems.aspx?Count=" + GetCountForUrl(), false);
    }

    /// <summary>
    /// Undoes the HTML encoding applied to the label and then URL-encodes the result, so a label
    /// holding "a&amp;amp;b" becomes "a%26b" in the link.
    /// </summary>
    private string GetCountForUrl()
    {
        return HttpUtility.UrlEncode(HttpUtility.HtmlDecode(lblCount.Text));
    }
    #endregion

    #region ==============METHOD TO GET SENT ITEMS DETAILS==================
    /// <summary>
    /// To get sent items details
    /// </summary>
    private void GetSentItemsDetails(string strFromDate, string strToDate, string strSubCategoryId)
    {
        GenericResponse objGenericResponse = null;
        FT.TradingBL.MyMailbox objMyMailBox = null;
        string strLoginId;
        string strGroup;
        // Fixed mode passed along with the user's login and group ids. Callers pass null dates and
        // an empty subject id when no filter applies.
        string strMode = "S";
        try
        {
            strLoginId = FT.SessionManager.GetLoggedinUser.UserId;
            strGroup = FT.SessionManager.GetLoggedinUser.GroupId;
            objMyMailBox = new MyMailbox(FT.SessionManager.GetLoggedinUser.UserInfo.WEBADMINConString);
            objGenericResponse = objMyMailBox.GetClientInboxDetails(0, strLoginId, strGroup, strMode, strFromDate, strToDate, strSubCategoryId);
            // On failure, the grid keeps whatever it showed before, and only the first returned
            // message is displayed.
            if (objGenericResponse.ResponseStatus == true)
            {
                grdViewSentMail.Visible = true;
                grdViewSentMail.DataSource = objGenericResponse.ResponseDataset.Tables[0];
                grdViewSentMail.DataBind();

            }
            else
            {
                lblMsg.Text = objGenericResponse.Messages[0];
            }
        }
        catch (Exception ex)
        {
            FT.LogWriter.WriteLog("FrmViewClientSentItems.aspx", "GetSentItemsDetails", ex.ToString().Trim());
        }
    }
    #endregion

    #region ==========GRIDVIEW ROW DATA BOUND EVENT============

    protected void grdViewSentMail_RowDataBound(object sender, GridViewRowEventArgs e)
    {
        try
        {
            // Hidden with CSS rather than removed, so the cell still renders and its text can be
            // read below. Pager and empty-data rows are skipped because they do not have the
            // normal per-column cells.
            if (e.Row.RowType != DataControlRowType.Pager && e.Row.RowType != DataControlRowType.EmptyDataRow)
            {
                //finding id field and hiding

                e.Row.Cells[2].Style.Add("display", "none");
            }
            if (e.Row.RowType == DataControlRowType.DataRow)
            {


                // Runs once per data row and sets the same column visibility each time.
                grdViewSentMail.Columns[VAL_ID].Visible = false;
                LinkButton lnkbtn = (LinkButton)e.Row.Cells[3].FindControl("lnkView");
                // The link shows the text of the hidden third cell.
                lnkbtn.Text = e.Row.Cells[2].Text;

            }
            //Show the culture values in the header
            if (e.Row.RowType == DataControlRowType.Header)
            {

                // Only header cells whose text is exactly "To" are replaced with the
                // culture-specific name.
                for (int intIndex = 0; intIndex < e.Row.Cells.Count; intIndex++)
                {
                    //To check the Header Text
                    if (e.Row.Cells[intIndex].Text == "To")
                    {
                        e.Row.Cells[intIndex].Text = ResourceManager.GetCultureSpecificNames(e.Row.Cells[intIndex].Text);
                    }

                }
            }
        }
        catch (Exception ex)
        { ErrorLog.WriteLog("FrmViewClientSentItems.aspx", "grdViewSentMail_RowDataBound", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex); }
    }
    #endregion

    #region ==================GRIDVEW ROW COMMAND==============
    protected void grdViewSentMail_RowCommand(object sender, GridViewCommandEventArgs e)
    {
        try
        {

            // The argument is the per-page row index set in RowCreated, and DataKeys holds keys
            // only for the rows on the current page. The index is parsed before CommandName is
            // checked, so a command reaching here with a non-numeric argument throws and is
            // logged.
            int index = Convert.ToInt32(e.CommandArgument);
            DataKey objDataKey = grdViewSentMail.DataKeys[index];
            int id = Convert.ToInt32(objDataKey["nID"]);
            if (e.CommandName == "View")
            {

                // Opens the compose page in view mode for the clicked row's nID and carries the
                // Count value along.
                Response.Redirect("frmComposeMail.aspx?ViewDetails=S&ID=" + id + "&FormId=Compose&Sub=&Count=" + GetCountForUrl(), false);

            }

        }
        catch (Exception ex)
        { ErrorLog.WriteLog("FrmViewClientSentItems.aspx", "grdInbox_RowCommand", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex); }
    }

    #endregion

    #region =========ROWCREATED EVENT====================

    protected void grdViewSentMail_RowCreated(object sender, GridViewRowEventArgs e)
    {
        try
        {
            if (e.Row.RowType == DataControlRowType.DataRow)
            {
                LinkButton lnkbtn = (LinkButton)e.Row.Cells[3].FindControl("lnkView");
                // RowCreated also runs when rows are rebuilt from view state on postback, so the
                // argument is in place before RowCommand fires.
                lnkbtn.CommandArgument = Convert.ToString(e.Row.RowIndex);

            }
        }
        catch (Exception ex)
        { ErrorLog.WriteLog("FrmViewClientSentItems.aspx", "grdViewSentMail_RowCreated", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex); }
    }

    #endregion

    #region ===========BACK BUTTON CLICK===========
    protected void btnBack_Click(object sender, EventArgs e)
    {
        Response.Redirect("frmMyMailBox.aspx", false);

    }
    #endregion

    #region ============COMPOSE BUTTON CLICK EVENT==============
    protected void btnCompose_Click(object sender, EventArgs e)
    {
        // Unlike lnkCompose_Click, this redirect carries no Count value.
        Response.Redirect("frmComposeMail.aspx?ID=&FormId=Compose&Sub=", false);
    }

    #endregion

    #region ============SEARCH BUTTON CLICK======================
    /// <summary>
    /// Search button click method
    /// </summary>
    protected void btnSubmit_Click(object sender, EventArgs e)
    {
        // The date search ignores the subject dropdown and sends an empty subject id.
        string strFromDate = CommonMethods.ConvertToNormalDate(txtFromDate.Text);
        string strToDate = CommonMethods.ConvertToNormalDate(txtToDate.Text);

        GetSentItemsDetails(strFromDate, strToDate, "");
        // Recorded so paging repeats the date query with the current text box values.
        hdFilterId.Value = "Date";
    }

    #endregion

    #region =============GRID PAGE INDEX CHANGING METHOD================
    protected void grdViewSentMail_PageIndexChanging(object sender, GridViewPageEventArgs e)
    {
        try
        {
            // The page index is set before rebinding, because the data source is fetched again on
            // each page change.
            grdViewSentMail.PageIndex = e.NewPageIndex;
            if (hdFilterId.Value == "Subject")
            {
                // Subject paging passes empty strings for the dates, whereas the unfiltered calls
                // pass null.
                GetSentItemsDetails("", "", ddlSubjectFilter.SelectedValue);
            }
            else if (hdFilterId.Value == "Date")
            {
                string strFromDate = CommonMethods.ConvertToNormalDate(txtFromDate.Text);
                string strToDate = CommonMethods.ConvertToNormalDate(txtToDate.Text);
                GetSentItemsDetails(strFromDate, strToDate, "");
            }

            else
            {
                // When no filter has been recorded, the unfiltered list is shown.
                GetSentItemsDetails(null, null, "");
            }
        }
        catch (Exception ex)
        {
            ErrorLog.WriteLog("FrmViewClientSentItems.aspx", "grdViewSentMail_PageIndexChanging", GenericConfigManager.EXCEPTION_STACKTRACE_STATUS, ex);
        }
    }
    #endregion

}
