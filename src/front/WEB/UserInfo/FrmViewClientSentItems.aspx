<%@ Page Language="C#" AutoEventWireup="true" CodeFile="FrmViewClientSentItems.aspx.cs" Inherits="UserInfo_FrmViewClientSentItems" %>
<!DOCTYPE html>
<html>
<head><title><%= strPageTitle %></title></head>
<body>
<form id="form1" runat="server">
    <asp:LinkButton ID="lnkInbox" runat="server" Text="Inbox" OnClick="lnkInbox_Click" />
    <asp:LinkButton ID="lnkCompose" runat="server" Text="Compose" OnClick="lnkCompose_Click" />
    <asp:LinkButton ID="lnkSentMails" runat="server" Text="Sent Mails" OnClick="lnkSentMails_Click" />
    <asp:Label ID="lblCount" runat="server" Visible="false" />
    <asp:Label ID="lblMsg" runat="server" />
    <asp:HiddenField ID="hdFilterId" runat="server" />
    <asp:HiddenField ID="hdDate" runat="server" />
    <p>
        <asp:DropDownList ID="ddlSubjectFilter" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlSubjectFilter_SelectedIndexChanged" />
        From <asp:TextBox ID="txtFromDate" runat="server" /> To <asp:TextBox ID="txtToDate" runat="server" />
        <asp:Button ID="btnSubmit" runat="server" Text="Search" OnClick="btnSubmit_Click" />
    </p>
    <asp:GridView ID="grdViewSentMail" runat="server" DataKeyNames="nID" AllowPaging="true" AutoGenerateColumns="false"
        OnRowCreated="grdViewSentMail_RowCreated" OnRowDataBound="grdViewSentMail_RowDataBound"
        OnRowCommand="grdViewSentMail_RowCommand" OnPageIndexChanging="grdViewSentMail_PageIndexChanging">
        <Columns>
            <asp:BoundField DataField="nID" />
            <asp:BoundField DataField="sTo" HeaderText="To" />
            <asp:BoundField DataField="sSubject" />
            <asp:TemplateField HeaderText="Subject">
                <ItemTemplate><asp:LinkButton ID="lnkView" runat="server" CommandName="View" /></ItemTemplate>
            </asp:TemplateField>
            <asp:BoundField DataField="dtSent" HeaderText="Date" DataFormatString="{0:dd-MM-yyyy}" />
        </Columns>
    </asp:GridView>
    <asp:Button ID="btnBack" runat="server" Text="Back" OnClick="btnBack_Click" />
    <asp:Button ID="btnCompose" runat="server" Text="Compose" OnClick="btnCompose_Click" />
</form>
</body>
</html>
