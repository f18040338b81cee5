<%@ Control Language="C#" Inherits="Controls_Common_TableSortSearchPagination" %>
<asp:Label ID="lblEmptyData" runat="server" CssClass="emptydata" Visible="false" />
<script type="text/javascript">
    // customDataTable<ClientID>() is written by the code-behind before the page renders; run it on the
    // first load and again after each partial postback (the grid is rendered anew then).
    if (typeof Sys != 'undefined' && Sys.Application) {
        Sys.Application.add_load(function () { if (typeof customDataTable<%= ClientID %> == 'function') customDataTable<%= ClientID %>(); });
    } else if (typeof customDataTable<%= ClientID %> == 'function') {
        customDataTable<%= ClientID %>();
    }
</script>
