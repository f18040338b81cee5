<%@ Control Language="C#" Inherits="Controls_Common_Logout" %>
<asp:LinkButton ID="lnkLogout" runat="server" Text="Sign out" CausesValidation="false" OnClick="lnkLogout_Click" />
