<%@ Page Language="C#" MasterPageFile="~/loginTemplate.master" Inherits="Login" Title="Sign in" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updatePanelLogin" runat="server">
        <ContentTemplate>
            <asp:Panel ID="pnlLogin" runat="server" DefaultButton="btnLogin">
                <asp:Panel ID="pnlAccessDenied" runat="server" CssClass="error" Visible="false">
                    Access denied: the user name or password is wrong.
                </asp:Panel>
                <p><asp:Label ID="lblUserName" runat="server" Text="User name" AssociatedControlID="txtUserName" /><br />
                    <crux:WaterMarkedTextBox ID="txtUserName" runat="server" ValueRequired="true" ErrorText="Enter your user name." /></p>
                <p><asp:Label ID="lblPassword" runat="server" Text="Password" AssociatedControlID="txtPassword" /><br />
                    <crux:WaterMarkedTextBox ID="txtPassword" runat="server" TextMode="Password" ValueRequired="false" /></p>
                <p><asp:Button ID="btnLogin" runat="server" Text="Sign in" OnClick="btnLogin_Click" />
                    <asp:LinkButton ID="lnkForgotPassword" runat="server" Text="Forgot your password?" CausesValidation="false" OnClick="lnkForgotPassword_Click" /></p>
            </asp:Panel>
            <asp:Panel ID="pnlApplicationDisabled" runat="server" CssClass="error" Visible="false">
                The application is disabled. Please try again later.
            </asp:Panel>
            <asp:Panel ID="pnlPasswordExpirationWarning" runat="server" Visible="false">
                <p><asp:Label ID="lblMessage" runat="server" Text="Your password expires in " /></p>
                <asp:Button ID="btnContinue" runat="server" Text="Continue" CausesValidation="false" OnClick="btnContinue_Click" />
                <asp:Button ID="BtnChng" runat="server" Text="Change password" CausesValidation="false" OnClick="BtnChng_Click" />
            </asp:Panel>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
