<%@ Control Language="C#" Inherits="Controls_Common_ManagedEntityName" %>
<asp:Label ID="lblPreceedingText" runat="server" />
<asp:Label ID="lblEntityName" runat="server" />
<asp:LinkButton ID="lnkEntityName" runat="server" CausesValidation="false" Visible="false" OnClick="lnkEntityName_Click" />
