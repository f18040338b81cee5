<%@ Control Language="C#" Inherits="Controls_Common_ErrorNotification" %>
<asp:Panel ID="pnlError" runat="server" CssClass="error" Visible="false">
    <p><strong>Error <asp:Label ID="lblErrorCode" runat="server" />: <asp:Label ID="lblShortDescription" runat="server" /></strong></p>
    <p><asp:Label ID="lblErrorDescription" runat="server" /></p>
    <p>Probable cause: <asp:Label ID="lblProbableCause" runat="server" /></p>
    <p>Recommended action: <asp:Label ID="lblRecommendedAction" runat="server" /></p>
</asp:Panel>
