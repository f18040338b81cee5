namespace com.syvoto.views.Controls.Common
{
    /// <summary>
    /// Marks the date text box control; pages set its members on the control itself.
    /// </summary>
    public interface ICalendarTextBox
    {
    }
}
