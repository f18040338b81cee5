<%@ Page Language="C#" Inherits="TestHarness_Default" %>
<!DOCTYPE html>
<html>
<head><title>Test harness</title></head>
<body>
    <p>IndividualLotManagement fired on workflow instance 3.</p>
</body>
</html>
