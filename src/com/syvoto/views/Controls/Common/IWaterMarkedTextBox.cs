namespace com.syvoto.views.Controls.Common
{
    /// <summary>
    /// Marks the text box control with its validators; pages set its members on the control itself.
    /// </summary>
    public interface IWaterMarkedTextBox
    {
    }
}
