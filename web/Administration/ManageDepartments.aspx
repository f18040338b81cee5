<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageDepartments" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<%@ Register Src="~/Controls/Common/ManagedEntityName.ascx" TagPrefix="crux" TagName="ManagedEntityName" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><crux:ManagedEntityName ID="ManagedEntityName1" runat="server" EntityType="Company" PreceedingText="Company:" ShowEntityURL="true" /></p>
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <asp:Panel ID="pnlList" runat="server">
        <p><asp:Button ID="btnAddNewDepartment" runat="server" Text="Add department" CausesValidation="false" OnClick="btnAddNewDepartment_Click" /></p>
        <asp:GridView ID="grdDepartments" runat="server" AutoGenerateColumns="false" DataKeyNames="DepartmentID" AllowPaging="true"
            EmptyDataText="There are no departments." OnPageIndexChanging="PageIndexChanging"
            OnRowCommand="grdDepartments_RowCommand" OnRowDataBound="grdDepartments_RowDataBound">
            <Columns>
                <asp:BoundField DataField="DepartmentName" HeaderText="Department" />
                <asp:BoundField DataField="DepartmentDescription" HeaderText="Description" />
                <asp:BoundField DataField="DepartmentComments" HeaderText="Comments" />
                <asp:TemplateField HeaderText="Actions">
                    <ItemTemplate>
                        <asp:LinkButton ID="btnItemEdit" runat="server" Text="Edit" CausesValidation="false" CommandName="EditRow" CommandArgument='<%# Eval("DepartmentID") %>' />
                        <asp:ImageButton ID="btnItemDelete" runat="server" ImageUrl="~/App_Themes/Default/images/delete.gif" AlternateText="Delete" ToolTip="Delete" CssClass="icon" CausesValidation="false" CommandName="DeleteRow" CommandArgument='<%# Eval("DepartmentID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlAddEdit" runat="server" Visible="false" DefaultButton="btnSave">
        <asp:Label ID="lblDepartmentIDValue" runat="server" Text="0" Visible="false" />
        <p>Department name<br />
            <crux:WaterMarkedTextBox ID="txtDepartmentName" runat="server" ValueRequired="true" ErrorText="Enter the department name." MaxLength="100" /></p>
        <p>Description<br />
            <crux:WaterMarkedTextBox ID="txtDepartmentDescription" runat="server" MaxLength="500" /></p>
        <p>Comments<br />
            <crux:WaterMarkedTextBox ID="txtDepartmentComments" runat="server" MaxLength="500" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
    </asp:Panel>
</asp:Content>
