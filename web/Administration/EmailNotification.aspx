<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_EmailNotification" Title="E-mail notification" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <fieldset>
        <legend>Notify me when a workflow enters these states</legend>
        <asp:TreeView ID="treeViewNotificationStateList" runat="server" ShowCheckBoxes="Leaf" />
    </fieldset>
    <fieldset>
        <legend>How often</legend>
        <asp:CheckBoxList ID="chkBoxListNotificationMode" runat="server" />
    </fieldset>
    <p>
        <asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
        <asp:Button ID="btnReset" runat="server" Text="Reset" CausesValidation="false" OnClick="btnReset_Click" />
        <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" />
    </p>
</asp:Content>
