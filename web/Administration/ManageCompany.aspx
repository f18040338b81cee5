<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageCompany" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:Panel ID="pnlManageLocationsPicture" runat="server" CssClass="adminpicture">
        <asp:Image ID="imgManageLocations" runat="server" ImageUrl="~/App_Themes/Default/images/blank.gif" AlternateText="" />
    </asp:Panel>
    <asp:Panel ID="pnlManageLocations" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkLocations" runat="server" Text="Manage locations" CausesValidation="false" OnClick="lnkLocations_Click" /></h3>
        <p>Add, edit and delete the locations of this company and their sublocations.</p>
    </asp:Panel>
    <asp:Panel ID="pnlManageDepartmentsPicture" runat="server" CssClass="adminpicture">
        <asp:Image ID="imgManageDepartments" runat="server" ImageUrl="~/App_Themes/Default/images/blank.gif" AlternateText="" />
    </asp:Panel>
    <asp:Panel ID="pnlManageDepartments" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkManageDepartments" runat="server" Text="Manage departments" CausesValidation="false" OnClick="lnkManageDepartments_Click" /></h3>
        <p>Add, edit and delete the departments of this company.</p>
    </asp:Panel>
    <asp:Panel ID="pnlManageUsersPicture" runat="server" CssClass="adminpicture">
        <asp:Image ID="imgManageUsers" runat="server" ImageUrl="~/App_Themes/Default/images/blank.gif" AlternateText="" />
    </asp:Panel>
    <asp:Panel ID="pnlManageUsers" runat="server" CssClass="adminpanel">
        <h3><asp:LinkButton ID="lnkManageUsers" runat="server" Text="Manage users" CausesValidation="false" OnClick="lnkManageUsers_Click" /></h3>
        <p>Add, edit and delete the users of this company and reset their passwords.</p>
    </asp:Panel>
</asp:Content>
