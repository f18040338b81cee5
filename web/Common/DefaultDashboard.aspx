<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="DefaultDashboard" %>
<%@ Register Src="~/Controls/DashboardItems.ascx" TagPrefix="crux" TagName="DashboardItems" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:DashboardItems ID="DashboardItems1" runat="server" />
</asp:Content>
