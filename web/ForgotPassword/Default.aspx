<%@ Page Language="C#" MasterPageFile="~/loginTemplate.master" Inherits="ForgotPassword" Title="Forgot password" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updatePanelLogin" runat="server">
        <ContentTemplate>
            <h2>Forgot password</h2>
            <crux:ErrorNotification ID="pnlError" runat="server" />
            <p><asp:Label ID="lblMessage" runat="server" CssClass="message" Visible="false"
                Text="A new password has been sent to you by e-mail. You will be asked to change it when you sign in." /></p>
            <p><asp:Label ID="lblUserName" runat="server" Text="User name" AssociatedControlID="txtUserName" /><br />
                <crux:WaterMarkedTextBox ID="txtUserName" runat="server" ValueRequired="true" ErrorText="Enter your user name." /></p>
            <p><asp:Label ID="lblSecurityQues" runat="server" Text="Security question" AssociatedControlID="ddlSecretQuestion" /><br />
                <asp:DropDownList ID="ddlSecretQuestion" runat="server" /></p>
            <p><asp:Label ID="lblAnswer" runat="server" Text="Answer" AssociatedControlID="txtSecurityAns" /><br />
                <crux:WaterMarkedTextBox ID="txtSecurityAns" runat="server" ValueRequired="true" ErrorText="Enter the answer." /></p>
            <p><asp:Button ID="btnContinue" runat="server" Text="Send new password" OnClick="btnContinue_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
