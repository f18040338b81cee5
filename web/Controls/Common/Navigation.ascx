<%@ Control Language="C#" Inherits="Controls_Common_Navigation" %>
<asp:Repeater ID="rptNavigation" runat="server" EnableViewState="false">
    <HeaderTemplate><ul class="navigation"></HeaderTemplate>
    <ItemTemplate><li><asp:HyperLink ID="lnkNavigationItem" runat="server" NavigateUrl='<%# Eval("ConnectedViewURL") %>' Text='<%# Eval("NavigationItemDescription") %>' /></li></ItemTemplate>
    <FooterTemplate></ul></FooterTemplate>
</asp:Repeater>
