/*
 * The page receives the roles, every privilege and company type to offer, the add and edit flags,
 * the form mode and the errors. It reports CurrentRole and the IDs of the privileges and company
 * types selected for that role.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;

namespace com.syvoto.views.Administration
{
    public interface IManageRoles
    {
        List<RoleInformation> Roles { set; }
        RoleInformation CurrentRole { get; set; }
        List<PrivilageInformation> AllPossiblePrivilagesToRepresent { set; }
        List<CompanyTypeInformation> AllPossibleCompanyTypesToRepresent { set; }
        List<int> SelectedPrivilagesIdList { get; }
        List<int> SelectedCompanyTypesIdList { get; }
        bool IsAddRoleSupported { set; }
        bool IsEditRoleSupported { set; }
        FormMode FormMode { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
