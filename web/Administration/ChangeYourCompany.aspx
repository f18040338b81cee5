<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ChangeYourCompany" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Label ID="lblYourCompanies" runat="server" Text="Work for the company" AssociatedControlID="ddlYourCompanies" /><br />
        <asp:DropDownList ID="ddlYourCompanies" runat="server" /></p>
    <p><asp:Button ID="btnChangeCompany" runat="server" Text="Change" CausesValidation="false" OnClick="btnChangeCompany_Click" />
        <asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
</asp:Content>
