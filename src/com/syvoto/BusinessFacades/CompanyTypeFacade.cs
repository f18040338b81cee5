/*
 * Reads company types through a new Queries instance per call and converts each to a
 * CompanyTypeInformation DTO, either for all types or only those linked to a role ID.
 */
using System.Collections.Generic;
using System.Linq;
using com.syvoto.BusinessObjects;
using com.syvoto.DTOs;
using com.syvoto.BusinessObjects.DatabaseQueries;

namespace com.syvoto.BusinessFacades
{
    public class CompanyTypeFacade
    {
        public List<CompanyTypeInformation> GetAllCompanyTypes()
        {
            var query = new Queries();
            var companyTypes =
                query.GetAllCompanyTypes()
                     .Select(companyType => ClassConverter.CopyCompanyTypeToCompanyTypeInformation(companyType));
            return companyTypes.ToList();
        }

        public List<CompanyTypeInformation> GetCompanyTypesForRole(int RoleID)
        {
          
            var query = new Queries();
            // The list is built before returning, so each conversion finishes inside this method.
            var companyTypes =
                query.GetCompanyTypesForRole(RoleID)
                     .Select(companyType => ClassConverter.CopyCompanyTypeToCompanyTypeInformation(companyType));
            return companyTypes.ToList();
        }

    }
}
