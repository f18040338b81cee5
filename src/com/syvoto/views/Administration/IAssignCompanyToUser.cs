/*
 * The page reports the chosen userid and receives the users, the allowed companies and the save
 * flag; AssignedCompanies is exchanged in both directions.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;

namespace com.syvoto.views.Administration
{
    public interface IAssignCompanyToUser
    {
        int userid { get; }
        bool isSaveAllowed { set; }
        List<UserInformation> AllUsers { set; }
        List<CompanyInformation> AllowedCompanies { set; }
        List<CompanyInformation> AssignedCompanies { get; set; }
    }
}
