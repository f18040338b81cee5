<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="CruxHome" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p>Welcome to Crux. Choose a task from the menu.</p>
</asp:Content>
