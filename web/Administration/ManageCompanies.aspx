<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageCompanies" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/TableSortSearchPagination.ascx" TagPrefix="crux" TagName="TableSortSearchPagination" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <asp:Panel ID="pnlList" runat="server">
        <asp:Panel ID="pnlAddCompany" runat="server">
            <p><asp:Button ID="btnAddNewCompany" runat="server" Text="Add company" CausesValidation="false" OnClick="btnAddNewCompany_Click" /></p>
        </asp:Panel>
        <asp:GridView ID="grdCompanies" runat="server" AutoGenerateColumns="false" DataKeyNames="CompanyID"
            OnRowCommand="grdCompanies_RowCommand" OnRowDataBound="grdCompanies_RowDataBound">
            <Columns>
                <asp:BoundField DataField="CompanyName" HeaderText="Company" />
                <asp:BoundField DataField="CompanyType" HeaderText="Type" />
                <asp:BoundField DataField="CompanyBillingAddress" HeaderText="Billing address" />
                <asp:BoundField DataField="CompanyMailingAddress" HeaderText="Mailing address" />
                <asp:TemplateField HeaderText="Actions">
                    <ItemTemplate>
                        <asp:Panel ID="pnlEditDeleteCompany" runat="server">
                            <asp:LinkButton ID="btnItemEdit" runat="server" Text="Edit" CausesValidation="false" CommandName="EditRow" CommandArgument='<%# Eval("CompanyID") %>' />
                            <asp:ImageButton ID="btnItemDelete" runat="server" ImageUrl="~/App_Themes/Default/images/blank.gif" AlternateText="Delete" ToolTip="Delete" CssClass="icon" Width="16" Height="16" BorderWidth="1" CausesValidation="false" CommandName="DeleteRow" CommandArgument='<%# Eval("CompanyID") %>' />
                            <asp:LinkButton ID="btnItemConfigure" runat="server" Text="Configure" CausesValidation="false" CommandName="ConfigureCompany" CommandArgument='<%# Eval("CompanyID") %>' />
                        </asp:Panel>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <crux:TableSortSearchPagination ID="TableSortSearchPagination1" runat="server" TargetControlID="grdCompanies" ExcludeSortColumnCsv="4" EmptyDataText="There are no companies." />
        <p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlAddEdit" runat="server" Visible="false" DefaultButton="btnSave">
        <asp:Label ID="lblCompanyIDValue" runat="server" Text="0" Visible="false" />
        <p><asp:Label ID="lblCompanyName" runat="server" Text="Company name" /><br />
            <crux:WaterMarkedTextBox ID="txtCompanyName" runat="server" ValueRequired="true" MaxLength="100" ErrorText="Enter the company name." /></p>
        <p><asp:Label ID="lblCompanyType" runat="server" Text="Company type" AssociatedControlID="drpCompanyType" /><br />
            <asp:DropDownList ID="drpCompanyType" runat="server" /></p>
        <p><asp:Label ID="lblCompanyBillingAddress" runat="server" Text="Billing address" /><br />
            <crux:WaterMarkedTextBox ID="txtCompanyBillingAddress" runat="server" MaxLength="500" /></p>
        <p><asp:Label ID="lblCompanyMailingAddress" runat="server" Text="Mailing address" /><br />
            <crux:WaterMarkedTextBox ID="txtCompanyMailingAddress" runat="server" MaxLength="500" /></p>
        <p><asp:Label ID="lblCompanyComments" runat="server" Text="Comments" /><br />
            <crux:WaterMarkedTextBox ID="txtCompanyComments" runat="server" MaxLength="500" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
    </asp:Panel>
</asp:Content>
