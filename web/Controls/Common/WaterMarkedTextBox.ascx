<%@ Control Language="C#" Inherits="Controls_Common_WaterMarkedTextBox" %>
<asp:TextBox ID="txtWaterMarkedTextBox" runat="server" />
<asp:RequiredFieldValidator ID="txtWaterMarkedTextBoxRequired" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" />
<asp:RegularExpressionValidator ID="txtWaterMarkedTextBoxEmailChecker" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" Visible="false"
    ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" />
<asp:CompareValidator ID="txtWaterMarkedTextBoxNumberChecker" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" Visible="false"
    Operator="DataTypeCheck" Type="Double" />
<asp:CompareValidator ID="txtWaterMarkedTextBoxZeroChecker" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" Visible="false"
    Operator="NotEqual" ValueToCompare="0" Type="Double" />
<asp:CompareValidator ID="txtWaterMarkedTextBoxIntegerChecker" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" Visible="false"
    Operator="DataTypeCheck" Type="Integer" />
<asp:RangeValidator ID="txtWaterMarkedTextBoxRangeChecker" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" Visible="false"
    MinimumValue="0" MaximumValue="0" Type="Integer" />
<asp:RegularExpressionValidator ID="txtWaterMarkedTextBoxRegularExpressionChecker" runat="server" ControlToValidate="txtWaterMarkedTextBox" Display="Dynamic" CssClass="validator" Enabled="false" Visible="false" />
