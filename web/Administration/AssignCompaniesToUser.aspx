<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_AssignCompaniesToUser" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><asp:Label ID="lblUser" runat="server" Text="User" AssociatedControlID="drpallusers" /><br />
        <asp:DropDownList ID="drpallusers" runat="server" AutoPostBack="true" OnSelectedIndexChanged="drpallusers_SelectedIndexChanged" /></p>
    <p><asp:Label ID="lblCompanies" runat="server" Text="Companies assigned to the user" /></p>
    <asp:CheckBoxList ID="chkCompaniesToAssign" runat="server" RepeatLayout="Flow" />
    <p><asp:Button ID="btnSubmit" runat="server" Text="Save" CausesValidation="false" OnClick="btnSumit_Click" />
        <asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
</asp:Content>
