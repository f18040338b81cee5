/*
 * Contract for a user-list page: the driver reads the company ID and the chosen user, then sets
 * the users, which actions to offer, the form mode and any error.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;

namespace com.syvoto.views.Administration
{
    public interface IManageUsers
    {
        int CompanyID { get; }
        List<UserInformation> Users { set; }
        UserInformation CurrentUser { get; set; }
        bool IsAddUserSupported { set; }
        bool IsEditUserSupported { set; }
        bool IsEditUserDetailSupported { set; }
        bool IsResetUserPasswordSupported { set; }
        bool IsDeleteUserSupported { set; }
        bool IsEditUserNameSupported { set; }
        FormMode FormMode { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
