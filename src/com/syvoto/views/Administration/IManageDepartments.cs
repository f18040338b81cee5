/*
 * The page reports CompanyID and CurrentDepartment, and receives the department list, the form
 * mode and the error details.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;

namespace com.syvoto.views.Administration
{
    public interface IManageDepartments
    {
        int CompanyID { get; }
        List<DepartmentInformation> Departments { set; }
        DepartmentInformation CurrentDepartment { get; set; }
        FormMode FormMode { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
