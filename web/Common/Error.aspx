<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Common_Error" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <dl class="error">
        <dt>Description</dt><dd><asp:Label ID="lblErrorDescription" runat="server" /></dd>
        <dt>Probable cause</dt><dd><asp:Label ID="lblProbableCause" runat="server" /></dd>
        <dt>Recommended action</dt><dd><asp:Label ID="lblRecommendedAction" runat="server" /></dd>
    </dl>
</asp:Content>
