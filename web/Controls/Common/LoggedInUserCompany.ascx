<%@ Control Language="C#" Inherits="Controls_Common_LoggedInUserCompany" %>
<asp:Label ID="lblCompany" runat="server" CssClass="company" />
<asp:LinkButton ID="lnkCompany" runat="server" CssClass="company" CausesValidation="false" OnClick="lnkCompany_Click" />
