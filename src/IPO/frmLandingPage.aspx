<%@ Page Language="C#" Src="frmLandingPage.aspx.cs" Inherits="IPO_frmLandingPage" %>
<%@ Register TagPrefix="ft" Namespace="FTWebControl" %>
<!DOCTYPE html>
<html>
<head><title>Current Issues</title></head>
<body>
<form id="frmLandingPage" runat="server">
  <ft:FTWebLabel ID="lblIPO" runat="server" Text="Current Issues" />
  <ft:FTWebLinkButton ID="lnkIPO" runat="server" Text="All Issues" OnClick="lnkIPO_Click" />
  <div id="divIPO" runat="server" style="overflow:auto">
    <asp:GridView ID="grdIPOList" runat="server" AutoGenerateColumns="false" DataKeyNames="sIPOCode,nOfferType"
      OnRowDataBound="grdIPOList_RowDataBound" OnRowCommand="grdIPOList_RowCommand" OnRowCreated="grdIPOList_RowCreated" OnRowEditing="grdIPOList_RowEditing">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkApply" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="sIPOCode" HeaderText="IPOCode" />
        <asp:BoundField DataField="sIssueName" HeaderText="IssueName" />
        <asp:TemplateField HeaderText="IssueName"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" CommandName="View" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="nOfferType" HeaderText="OfferType" />
        <asp:BoundField DataField="dtCloseDate" HeaderText="CloseDate" />
        <asp:BoundField DataField="dtOpenDate" HeaderText="OpenDate" />
        <asp:BoundField DataField="nMinPrice" HeaderText="MinPrice" />
        <asp:BoundField DataField="nMaxPrice" HeaderText="MaxPrice" />
        <asp:BoundField DataField="nPriceType" HeaderText="PriceType" />
      </Columns>
    </asp:GridView>
  </div>
  <ft:FTWebLabel ID="lblMsgIPO" runat="server" Text="There are no current issues." Visible="false" />

  <ft:FTWebLabel ID="lblBond" runat="server" Text="Current Bonds" />
  <ft:FTWebLinkButton ID="lnkBond" runat="server" Text="All Bonds" OnClick="lnkBond_Click" />
  <div id="divBond" runat="server" style="overflow:auto">
    <asp:GridView ID="grdBond" runat="server" AutoGenerateColumns="false" DataKeyNames="sBondCode"
      OnRowDataBound="grdBond_RowDataBound" OnRowCommand="grdBond_RowCommand" OnRowCreated="grdBond_RowCreated" OnRowEditing="grdBond_RowEditing">
      <Columns>
        <asp:TemplateField><ItemTemplate><asp:LinkButton ID="lnkApply" runat="server" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="sBondCode" HeaderText="BondCode" />
        <asp:BoundField DataField="sBondName" HeaderText="BondName" />
        <asp:TemplateField HeaderText="BondName"><ItemTemplate><asp:LinkButton ID="lnkView" runat="server" CommandName="View" /></ItemTemplate></asp:TemplateField>
        <asp:BoundField DataField="dtCloseDate" HeaderText="CloseDate" />
        <asp:BoundField DataField="dtOpenDate" HeaderText="OpenDate" />
      </Columns>
    </asp:GridView>
  </div>
  <ft:FTWebLabel ID="lblMsgBond" runat="server" Text="There are no current bonds." Visible="false" />
</form>
</body>
</html>
