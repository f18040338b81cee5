<%@ Page Language="C#" Inherits="TestHarness" %>
<!DOCTYPE html>
<html>
<head><title>Test harness</title></head>
<body>
    <form id="form1" runat="server">
        <p>The audit trail of workflow instance 4 is deleted.</p>
    </form>
</body>
</html>
