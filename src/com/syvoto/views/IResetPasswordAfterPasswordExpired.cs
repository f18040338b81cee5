/*
 * Read-only members carry the user name and three passwords in; the one setter carries an error
 * out.
 */
using com.syvoto.DTOs.Configuration;

namespace com.syvoto.views
{
    public interface IResetPasswordAfterPasswordExpired
    {
        string UserName { get; }
        string CurrentPassWord { get; }
        string NewPassword { get; }
        string ConfirmedNewPassword { get; }
        ErrorInformation ErrorDetails { set; }
    }
}
