<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageUserDetails" Title="User details" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:ErrorNotification ID="conErrorNotifier" runat="server" />
    <fieldset>
        <legend>Roles</legend>
        <asp:CheckBoxList ID="chkRoleList" runat="server" />
    </fieldset>
    <fieldset>
        <legend>Departments</legend>
        <asp:CheckBoxList ID="chkDepartmentList" runat="server" />
    </fieldset>
    <asp:Panel ID="pnlCompanyRepresentatives" runat="server" GroupingText="Companies to represent">
        <asp:CheckBoxList ID="chkCompaniesToRepresent" runat="server" />
    </asp:Panel>
    <asp:Panel ID="pnlLocationRepresentatives" runat="server" GroupingText="Locations to represent">
        <asp:CheckBoxList ID="chkLocationsToRepresent" runat="server" />
    </asp:Panel>
    <p>
        <asp:Button ID="btnSaveChanges" runat="server" Text="Save" OnClick="btnSaveChanges_Click" />
        <asp:Button ID="btnCancelChanges" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancelChanges_Click" />
    </p>
</asp:Content>
