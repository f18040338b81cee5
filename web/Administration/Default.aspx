<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_Default" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="pnlManageAllCompanies" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkManageCompanies" runat="server" Text="Manage all companies" CausesValidation="false" OnClick="lnkManageCompanies_Click" /></h3>
        <p>Add, edit, delete and configure the companies.</p>
    </asp:Panel>
    <asp:Panel ID="pnlAssignUsersToCompanies" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkAssignUserToCompanies" runat="server" Text="Assign companies to users" CausesValidation="false" OnClick="lnkAssignUserToCompanies_Click" /></h3>
        <p>Choose the companies each user may work for.</p>
    </asp:Panel>
    <asp:Panel ID="pnlManageMyCompany" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkManageMyCompany" runat="server" Text="Manage my company" CausesValidation="false" OnClick="lnkManageMyCompany_Click" /></h3>
        <p>Manage the locations, departments and users of your company.</p>
    </asp:Panel>
    <asp:Panel ID="pnlResetMyPassword" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkResetMyPassword" runat="server" Text="Reset my password" CausesValidation="false" OnClick="lnkResetMyPassword_Click" /></h3>
        <p>Change your password.</p>
    </asp:Panel>
    <asp:Panel ID="pnlManageRoles" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkManageRoles" runat="server" Text="Manage roles" CausesValidation="false" OnClick="lnkManageRoles_Click" /></h3>
        <p>Add and edit roles and their privileges.</p>
    </asp:Panel>
    <asp:Panel ID="pnlEmalNotification" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkEmailNotification" runat="server" Text="E-mail notification" CausesValidation="false" OnClick="lnkEmailNotification_Click" /></h3>
        <p>Choose the workflow states you are sent e-mails about.</p>
    </asp:Panel>
</asp:Content>
