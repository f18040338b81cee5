<%@ Page Language="C#" MasterPageFile="~/loginTemplate.master" Inherits="ResetPasswordAfterPasswordExpired" Title="Password expired" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <asp:UpdatePanel ID="updatePanelLogin" runat="server">
        <ContentTemplate>
            <h2>Password expired</h2>
            <p><asp:Label ID="lblMessage" runat="server" Text="Your password has expired. Please choose a new one." /></p>
            <crux:ErrorNotification ID="pnlError" runat="server" />
            <p><asp:Label ID="lblUserName" runat="server" Text="User name" AssociatedControlID="txtUserName" /><br />
                <crux:WaterMarkedTextBox ID="txtUserName" runat="server" ValueRequired="true" ErrorText="Enter your user name." /></p>
            <p><asp:Label ID="lblCurrentPassword" runat="server" Text="Current password" AssociatedControlID="txtCurrentPassword" /><br />
                <crux:WaterMarkedTextBox ID="txtCurrentPassword" runat="server" TextMode="Password" ValueRequired="false" /></p>
            <p><asp:Label ID="lblNewPassword" runat="server" Text="New password" AssociatedControlID="txtNewPassword" /><br />
                <crux:WaterMarkedTextBox ID="txtNewPassword" runat="server" TextMode="Password" ValueRequired="false" /></p>
            <p><asp:Label ID="lblConfirmedNewPassword" runat="server" Text="Confirm new password" AssociatedControlID="txtConfirmedNewPassword" /><br />
                <crux:WaterMarkedTextBox ID="txtConfirmedNewPassword" runat="server" TextMode="Password" ValueRequired="false" /></p>
            <p><asp:Button ID="btnSave" runat="server" Text="Change password" OnClick="btnSave_Click" />
                <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
        </ContentTemplate>
    </asp:UpdatePanel>
</asp:Content>
