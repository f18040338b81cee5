/*
 * The page receives the companies it may offer and the ID of the company to select.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;

namespace com.syvoto.views.Administration
{
    public interface IChangeYourCompany
    {
        List<CompanyInformation> AllowedCompanies { set; }
        int SelectCompanyID { set; }
    }
}
