<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageUsers" Title="Manage users" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/TableSortSearchPagination.ascx" TagPrefix="crux" TagName="TableSortSearchPagination" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <asp:Panel ID="pnlList" runat="server">
        <asp:Panel ID="pnlAddUser" runat="server" CssClass="add">
            <p><asp:Button ID="btnAddNewUser" runat="server" Text="Add user" CausesValidation="false" OnClick="btnAddNewUser_Click" /></p>
        </asp:Panel>
        <crux:TableSortSearchPagination ID="TableSortSearchPagination1" runat="server" TargetControlID="grdUsers" ExcludeSortColumnCsv="5" EmptyDataText="No users." />
        <asp:GridView ID="grdUsers" runat="server" AutoGenerateColumns="false" DataKeyNames="UserID"
            OnRowCommand="grdUsers_RowCommand" OnRowDataBound="grdUsers_RowDataBound">
            <Columns>
                <asp:BoundField DataField="UserName" HeaderText="User name" />
                <asp:BoundField DataField="FirstName" HeaderText="First name" />
                <asp:BoundField DataField="MiddleName" HeaderText="Middle name" />
                <asp:BoundField DataField="LastName" HeaderText="Last name" />
                <asp:BoundField DataField="UserComments" HeaderText="Comments" />
                <asp:TemplateField HeaderText="Actions">
                    <ItemTemplate>
                        <asp:Panel ID="pnlEditUser" runat="server" CssClass="action">
                            <asp:LinkButton ID="btnItemEdit" runat="server" Text="Edit" CommandName="EditRow" CommandArgument='<%# Eval("UserID") %>' CausesValidation="false" />
                        </asp:Panel>
                        <asp:Panel ID="pnlEditUserDetail" runat="server" CssClass="action">
                            <asp:LinkButton ID="btnItemDetails" runat="server" Text="Details" CommandName="ViewDetails" CommandArgument='<%# Eval("UserID") %>' CausesValidation="false" />
                        </asp:Panel>
                        <asp:Panel ID="pnlResetUserPassword" runat="server" CssClass="action">
                            <asp:LinkButton ID="btnItemResetPassword" runat="server" Text="Reset password" CommandName="ResetUserPassword" CommandArgument='<%# Eval("UserID") %>' CausesValidation="false" />
                        </asp:Panel>
                        <asp:Panel ID="pnlDeleteUser" runat="server" CssClass="action">
                            <asp:ImageButton ID="btnItemDelete" runat="server" AlternateText="Delete" ToolTip="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("UserID") %>' CausesValidation="false" />
                        </asp:Panel>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlAddEdit" runat="server" Visible="false" DefaultButton="btnSave">
        <asp:Label ID="lblUserIDValue" runat="server" Text="0" Visible="false" />
        <p>User name (e-mail address)<br />
            <crux:WaterMarkedTextBox ID="txtUserName" runat="server" ValueRequired="true" CheckEmailFormat="true" ErrorText="Enter the user's e-mail address." MaxLength="100" /></p>
        <p>First name<br />
            <crux:WaterMarkedTextBox ID="txtFirstName" runat="server" ValueRequired="true" ErrorText="Enter the first name." MaxLength="100" /></p>
        <p>Middle name<br />
            <crux:WaterMarkedTextBox ID="txtMiddleName" runat="server" MaxLength="100" /></p>
        <p>Last name<br />
            <crux:WaterMarkedTextBox ID="txtLastName" runat="server" ValueRequired="true" ErrorText="Enter the last name." MaxLength="100" /></p>
        <p>Comments<br />
            <crux:WaterMarkedTextBox ID="txtUserComments" runat="server" /></p>
        <p>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
        </p>
    </asp:Panel>
</asp:Content>
