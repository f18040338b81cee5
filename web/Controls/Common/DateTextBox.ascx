<%@ Control Language="C#" Inherits="Controls_Common_DateTextBox" %>
<%@ Register Src="~/Controls/Calendar.ascx" TagPrefix="crux" TagName="Calendar" %>
<asp:TextBox ID="txtWaterMarkedTextBox" runat="server" />
<crux:Calendar ID="txtWaterMarkedTextBoxCalander" runat="server" TargetControlID="txtWaterMarkedTextBox" />
