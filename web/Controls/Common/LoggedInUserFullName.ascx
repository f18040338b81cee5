<%@ Control Language="C#" Inherits="Controls_Common_LoggedInUserFullName" %>
<asp:Label ID="lblFullName" runat="server" CssClass="fullname" />
