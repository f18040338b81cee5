<%@ Control Language="C#" Inherits="Controls_Calendar" %>
<asp:HiddenField ID="hTargetControlID" runat="server" />
<asp:HiddenField ID="hDefaultDate" runat="server" />
<asp:HiddenField ID="hMaxDate" runat="server" />
<asp:HiddenField ID="hMinDate" runat="server" />
<asp:Image ID="imgCalendar" runat="server" ImageUrl="~/App_Themes/Default/images/calendar.gif" AlternateText="Calendar" ToolTip="Choose a date" CssClass="icon" />
<script type="text/javascript">
    // Opens a jQuery UI datepicker on the text box that the selector names, with the given options.
    function ShowCalParam(target, options) {
        var box = $(target);
        if (box.hasClass('hasDatepicker')) {
            box.datepicker('option', options);
        } else {
            box.datepicker(options);
        }
        box.datepicker('show');
    }
    function ShowCal(target) {
        ShowCalParam(target, { showOn: 'none' });
    }
</script>
