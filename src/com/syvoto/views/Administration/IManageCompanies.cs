/*
 * The page receives the companies, the allowed company types, the form mode, the error details and
 * the flags for adding, editing and renaming. CurrentCompany is the only member also read back
 * from the page.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;

namespace com.syvoto.views.Administration
{
    public interface IManageCompanies
    {
        List<CompanyInformation> Companies { set; }
        CompanyInformation CurrentCompany { get; set; }
        List<CompanyTypeInformation> AllowedCompanyTypes { set; }
        bool IsAddCompanySupported { set; }
        bool IsEditCompanySupported { set; }
        bool IsEditCompanyNameSupported { set; }
        FormMode FormMode { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
