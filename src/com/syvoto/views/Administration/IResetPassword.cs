/*
 * Contract for a password-reset page: the driver reads the user ID, three password fields and the
 * chosen security question with its answer, and sets the question list, control flags and error.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;

namespace com.syvoto.views.Administration
{
    public interface IResetPassword
    {
        int UserID { get; }
        string CurrentPassWord { get; }
        string NewPassword { get; }
        string ConfirmedNewPassword { get; }
        int SelectedSecurityQuestionId { get; }
        string Answer { get; }
        List<SecurityQuestionInformation> SecurityQuestionList { set; }
        bool EnableDisableControl { set; }
        bool EnableDisableControlForFirstTimer { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
