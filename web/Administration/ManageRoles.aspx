<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageRoles" Title="Manage roles" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/TableSortSearchPagination.ascx" TagPrefix="crux" TagName="TableSortSearchPagination" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <asp:Panel ID="pnlList" runat="server">
        <asp:Panel ID="pnlAddRole" runat="server" CssClass="add">
            <p><asp:ImageButton ID="btnAddNewRole" runat="server" AlternateText="Add role" ToolTip="Add role" CausesValidation="false" OnClick="btnAddNewRole_Click" /></p>
        </asp:Panel>
        <crux:TableSortSearchPagination ID="TableSortSearchPagination1" runat="server" TargetControlID="grdRoles" ExcludeSortColumnCsv="2" EmptyDataText="No roles." />
        <asp:GridView ID="grdRoles" runat="server" AutoGenerateColumns="false" DataKeyNames="RoleID"
            OnRowCommand="grdRoles_RowCommand" OnRowDataBound="grdRoles_RowDataBound">
            <Columns>
                <asp:BoundField DataField="RoleName" HeaderText="Role" />
                <asp:BoundField DataField="RoleDescription" HeaderText="Description" />
                <asp:TemplateField HeaderText="Actions">
                    <ItemTemplate>
                        <asp:Panel ID="pnlEditDeleteRole" runat="server" CssClass="action">
                            <asp:LinkButton ID="btnItemEdit" runat="server" Text="Edit" CommandName="EditRow" CommandArgument='<%# Eval("RoleID") %>' CausesValidation="false" />
                            <asp:ImageButton ID="btnItemDelete" runat="server" AlternateText="Delete" ToolTip="Delete" CommandName="DeleteRow" CommandArgument='<%# Eval("RoleID") %>' CausesValidation="false" />
                        </asp:Panel>
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlAddEdit" runat="server" Visible="false" DefaultButton="btnSave">
        <asp:Label ID="lblRoleIDValue" runat="server" Text="0" Visible="false" />
        <p>Role name<br />
            <crux:WaterMarkedTextBox ID="txtRoleName" runat="server" ValueRequired="true" ErrorText="Enter the role name." MaxLength="100" /></p>
        <p>Description<br />
            <crux:WaterMarkedTextBox ID="txtRoleDescription" runat="server" MaxLength="500" /></p>
        <p>Comments<br />
            <crux:WaterMarkedTextBox ID="txtComments" runat="server" /></p>
        <fieldset>
            <legend>Company types</legend>
            <asp:CheckBoxList ID="chkCompanyTypes" runat="server" />
        </fieldset>
        <fieldset>
            <legend>Privileges</legend>
            <asp:CheckBoxList ID="chkPrivilages" runat="server" />
        </fieldset>
        <p>
            <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
        </p>
    </asp:Panel>
</asp:Content>
