<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageLocations" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<%@ Register Src="~/Controls/Common/ManagedEntityName.ascx" TagPrefix="crux" TagName="ManagedEntityName" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><crux:ManagedEntityName ID="ManagedEntityName1" runat="server" EntityType="Company" PreceedingText="Company:" ShowEntityURL="true" /></p>
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <asp:Panel ID="pnlList" runat="server">
        <p><asp:Button ID="btnAddNewLocation" runat="server" Text="Add location" CausesValidation="false" OnClick="btnAddNewLocation_Click" /></p>
        <asp:GridView ID="grdLocations" runat="server" AutoGenerateColumns="false" DataKeyNames="LocationID" AllowPaging="true"
            EmptyDataText="There are no locations." OnPageIndexChanging="PageIndexChanging"
            OnRowCommand="grdLocations_RowCommand" OnRowDataBound="grdLocations_RowDataBound">
            <Columns>
                <asp:BoundField DataField="LocationName" HeaderText="Location" />
                <asp:BoundField DataField="LocationAddress" HeaderText="Address" />
                <asp:BoundField DataField="LocationComments" HeaderText="Comments" />
                <asp:TemplateField HeaderText="Actions">
                    <ItemTemplate>
                        <asp:LinkButton ID="btnItemEdit" runat="server" Text="Edit" CausesValidation="false" CommandName="EditRow" CommandArgument='<%# Eval("LocationID") %>' />
                        <asp:ImageButton ID="btnItemDelete" runat="server" ImageUrl="~/App_Themes/Default/images/delete.gif" AlternateText="Delete" ToolTip="Delete" CssClass="icon" CausesValidation="false" CommandName="DeleteRow" CommandArgument='<%# Eval("LocationID") %>' />
                        <asp:LinkButton ID="btnItemSublocations" runat="server" Text="Sublocations" CausesValidation="false" CommandName="Sublocations" CommandArgument='<%# Eval("LocationID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
        <p><asp:Button ID="btnBack" runat="server" Text="Back" CausesValidation="false" OnClick="btnBack_Click" /></p>
    </asp:Panel>
    <asp:Panel ID="pnlAddEdit" runat="server" Visible="false" DefaultButton="btnSave">
        <asp:Label ID="lblLocationIDValue" runat="server" Text="0" Visible="false" />
        <p>Location name<br />
            <crux:WaterMarkedTextBox ID="txtLocationName" runat="server" ValueRequired="true" ErrorText="Enter the location name." MaxLength="100" /></p>
        <p>Address<br />
            <crux:WaterMarkedTextBox ID="txtLocationAddress" runat="server" MaxLength="500" /></p>
        <p>Comments<br />
            <crux:WaterMarkedTextBox ID="txtLocationComments" runat="server" MaxLength="500" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
    </asp:Panel>
</asp:Content>
