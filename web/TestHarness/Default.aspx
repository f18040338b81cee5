<%@ Page Language="C#" Inherits="TestHarness_Default" %>
<!DOCTYPE html>
<html>
<head><title>Test harness</title></head>
<body>
    <form id="form1" runat="server">
        <% if (IsPostBack) { %><p>IndividualLotManagement fired on workflow instance 3.</p><% } %>
        <asp:Button ID="btnFire" runat="server" Text="Fire IndividualLotManagement on workflow instance 3" />
    </form>
</body>
</html>
