<%@ Control Language="C#" Inherits="Controls_QuickSearch" %>
<%@ Register Assembly="AjaxControlToolkit" Namespace="AjaxControlToolkit" TagPrefix="ajaxToolkit" %>
<asp:Panel ID="pnlQuickSearch" runat="server" CssClass="quicksearch">
    <asp:TextBox ID="txtJumpTo" runat="server" placeholder="Jump to..." />
    <ajaxToolkit:AutoCompleteExtender ID="txtJumpTo_Extender" runat="server" TargetControlID="txtJumpTo" />
</asp:Panel>
