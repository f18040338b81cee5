<%@ Control Language="C#" Inherits="Controls_DashboardItems" %>
<asp:Label ID="lblAddOns" runat="server" Text="Add-ons" Visible="false" CssClass="dashboardheading" />
<asp:DataList ID="dtlDashboardItems" runat="server" RepeatColumns="4" RepeatDirection="Horizontal" CssClass="dashboard" OnItemDataBound="dtlDashboardItems_ItemDataBound">
    <ItemTemplate>
        <asp:Image ID="img" runat="server" /><br />
        <asp:LinkButton ID="lnk" runat="server" CausesValidation="false" />
    </ItemTemplate>
</asp:DataList>
