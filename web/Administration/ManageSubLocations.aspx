<%@ Page Language="C#" MasterPageFile="~/Site.master" Inherits="Administration_ManageSubLocations" %>
<%@ Register Src="~/Controls/Common/WaterMarkedTextBox.ascx" TagPrefix="crux" TagName="WaterMarkedTextBox" %>
<%@ Register Src="~/Controls/Common/ErrorNotification.ascx" TagPrefix="crux" TagName="ErrorNotification" %>
<%@ Register Src="~/Controls/Common/ManagedEntityName.ascx" TagPrefix="crux" TagName="ManagedEntityName" %>
<asp:Content ContentPlaceHolderID="ContentPlaceHolder1" runat="server">
    <p><crux:ManagedEntityName ID="ManagedEntityName1" runat="server" EntityType="Location" PreceedingText="Location:" ShowEntityURL="true" /></p>
    <crux:ErrorNotification ID="pnlError" runat="server" />
    <asp:Panel ID="pnlList" runat="server">
        <p><asp:Button ID="btnAddNewSubLocation" runat="server" Text="Add sublocation" CausesValidation="false" OnClick="btnAddNewSubLocation_Click" /></p>
        <asp:GridView ID="grdSubLocations" runat="server" AutoGenerateColumns="false" DataKeyNames="SubLocationID" AllowPaging="true"
            EmptyDataText="There are no sublocations." OnPageIndexChanging="PageIndexChanging"
            OnRowCommand="grdSubLocations_RowCommand" OnRowDataBound="grdSubLocations_RowDataBound">
            <Columns>
                <asp:BoundField DataField="SubLocationName" HeaderText="Sublocation" />
                <asp:BoundField DataField="SubLocationAddress" HeaderText="Address" />
                <asp:BoundField DataField="SubLocationComments" HeaderText="Comments" />
                <asp:TemplateField HeaderText="Actions">
                    <ItemTemplate>
                        <asp:LinkButton ID="btnItemEdit" runat="server" Text="Edit" CausesValidation="false" CommandName="EditRow" CommandArgument='<%# Eval("SubLocationID") %>' />
                        <asp:ImageButton ID="btnItemDelete" runat="server" ImageUrl="~/App_Themes/Default/images/delete.gif" AlternateText="Delete" ToolTip="Delete" CssClass="icon" CausesValidation="false" CommandName="DeleteRow" CommandArgument='<%# Eval("SubLocationID") %>' />
                    </ItemTemplate>
                </asp:TemplateField>
            </Columns>
        </asp:GridView>
    </asp:Panel>
    <asp:Panel ID="pnlAddEdit" runat="server" Visible="false" DefaultButton="btnSave">
        <asp:Label ID="lblSubLocationIDValue" runat="server" Text="0" Visible="false" />
        <p>Sublocation name<br />
            <crux:WaterMarkedTextBox ID="txtSubLocationName" runat="server" ValueRequired="true" ErrorText="Enter the sublocation name." MaxLength="100" /></p>
        <p>Address<br />
            <crux:WaterMarkedTextBox ID="txtSubLocationAddress" runat="server" MaxLength="500" /></p>
        <p>Comments<br />
            <crux:WaterMarkedTextBox ID="txtSubLocationComments" runat="server" MaxLength="500" /></p>
        <p><asp:Button ID="btnSave" runat="server" Text="Save" OnClick="btnSave_Click" />
            <asp:Button ID="btnCancel" runat="server" Text="Cancel" CausesValidation="false" OnClick="btnCancel_Click" /></p>
    </asp:Panel>
</asp:Content>
