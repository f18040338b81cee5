<%@ Control Language="C#" Inherits="Controls_Common_AdditionalButtonsOnGrid" %>
<%@ Import Namespace="com.syvoto.configuration" %>
<%-- The buttons Crux.config's GridExtensions give the grid named GridName; each links to its ActionLink
     for the row's ObjectID. Bound when the grid row holding the control is bound. --%>
<asp:Repeater ID="rptExtensions" runat="server" DataSource='<%# CruxConfigurationManager.GetExtensionInformation(GridName) %>'>
    <ItemTemplate>
        <asp:HyperLink ID="lnkExtension" runat="server" ImageUrl='<%# Eval("Image") %>' ToolTip='<%# Eval("Tooltip") %>' Text='<%# Eval("Tooltip") %>'
            NavigateUrl='<%# Eval("ActionURL") + (Eval("ActionURL").ToString().Contains("?") ? "&" : "?") + "id=" + ObjectID %>' />
    </ItemTemplate>
</asp:Repeater>
