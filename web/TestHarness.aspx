<%@ Page Language="C#" Inherits="TestHarness" %>
<!DOCTYPE html>
<html>
<head><title>Test harness</title></head>
<body>
    <form id="form1" runat="server">
        <% if (IsPostBack) { %><p>The audit trail of workflow instance 4 is deleted.</p><% } %>
        <asp:Button ID="btnDelete" runat="server" Text="Delete the audit trail of workflow instance 4" />
    </form>
</body>
</html>
