<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ResetPassword" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <p><asp:Label ID="lblCurrentPassword" runat="server" Text="Current password" AssociatedControlID="txtCurrentPassword" /><br />
        <crux:WaterMarkedTextBox ID="txtCurrentPassword" runat="server" TextMode="Password" ErrorText="Enter your current password." /></p>
    <p><asp:Label ID="lblNewPassword" runat="server" Text="New password" AssociatedControlID="txtNewPassword" /><br />
        <crux:WaterMarkedTextBox ID="txtNewPassword" runat="server" TextMode="Password" ValueRequired="false" /></p>
    <p><asp:Label ID="lblConfirmedNewPassword" runat="server" Text="Confirm new password" AssociatedControlID="txtConfirmedNewPassword" /><br />
        <crux:WaterMarkedTextBox ID="txtConfirmedNewPassword" runat="server" TextMode="Password" ValueRequired="false" /></p>
    <p><asp:Label ID="lblSecurityQues" runat="server" Text="Security question" AssociatedControlID="ddlSecretQuestion" /><br />
        <asp:DropDownList ID="ddlSecretQuestion" runat="server" /></p>
    <p><asp:Label ID="lblAnswer" runat="server" Text="Answer" AssociatedControlID="txtSecurityAns" /><br />
        <crux:WaterMarkedTextBox ID="txtSecurityAns" runat="server" ValueRequired="true" ErrorText="Enter the answer." /></p>
    <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
</asp:Content>
