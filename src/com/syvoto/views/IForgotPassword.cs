/*
 * Contract between the forgotten-password page and its controller. The page supplies the user
 * name, the chosen question id and the answer, and it receives the question list, the mail-sent
 * flag and any error.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;

namespace com.syvoto.views
{
    public interface IForgotPassword
    {
        string UserName { get; }
        int SelectedSecurityQuestionId { get; }
        string Answer { get; }
        List<SecurityQuestionInformation> SecurityQuestionList { set; }
        bool EnableMailSentMessage { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
