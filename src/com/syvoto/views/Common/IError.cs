using com.syvoto.DTOs.Configuration;

namespace com.syvoto.views.Common
{
    /// <summary>
    /// A view that shows one configured error: the error page and the error notification control.
    /// </summary>
    public interface IError
    {
        string ErrorCode { get; }
        ErrorInformation ErrorInformation { set; }
    }
}
