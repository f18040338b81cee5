/*
 * Contract between a user-details page and what drives it: the driver sets the user being edited,
 * the choice lists and the on/off flags, and reads the edited details back through the one
 * property with a getter.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;

namespace com.syvoto.views.Administration
{
    public interface IManageUserDetails
    {
        UserDetailsInformation ConcernedUserDetails { get; set; }
        List<RoleInformation> AllPossibleRoles { set; }
        List<DepartmentInformation> AllPossibleDepartments { set; }
        List<CompanyInformation> AllPossibleCompaniesToRepresent { set; }
        List<LocationInformation> AllPossibleLocationsToRepresent { set; }
        List<RoleInformation> DisableRole { set; }
        bool ModificationEnabled { set; }
        bool IsCompanyRepresenativePaneVisible { set; }
        bool IsLocationRepresenativePaneVisible { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
