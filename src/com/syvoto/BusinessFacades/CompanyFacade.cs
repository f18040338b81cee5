/*
 * Converts company records from the Queries data layer into CompanyInformation DTOs through
 * ClassConverter, and converts DTOs back into entities on save. Each method makes its own Queries
 * instance. Within SaveCompany and DeleteCompany, the instance that loads an entity is also the
 * one that commits it. Saving first runs a name-clash check, then updates a loaded company or
 * inserts a new one, with ID 0 marking a new record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.BusinessObjects;
using com.syvoto.DTOs;
using System.Data.Linq;
using com.syvoto.exceptions;
using com.syvoto.BusinessObjects.DatabaseQueries;

namespace com.syvoto.BusinessFacades
{
    public class CompanyFacade
    {
        public List<CompanyInformation> GetCompanies()
        {
            // Builds the list from the deferred sequence below, so every DTO conversion finishes
            // here before returning.
            return GetAllCompaniesEnumerableList().ToList();
        }

        public IEnumerable<CompanyInformation> GetAllCompaniesEnumerableList()
        {
            var query = new Queries();
            // Select is deferred, so each company becomes a DTO only as the caller enumerates the
            // result.
            return query.GetCompanies()
                                .Select(company => ClassConverter.CopyCompanyToCompanyInformation(company));
        }

        public CompanyInformation GetCompany(int CompanyID)
        {
            // ID 0 means a company not yet saved, so an empty DTO comes back without a query;
            // SaveCompany treats the same zero as an insert.
            if (CompanyID == 0)
            {
                return new CompanyInformation();
            }
            var query = new Queries();
            var company = query.GetCompany(CompanyID);
            return ClassConverter.CopyCompanyToCompanyInformation(company);
        }

        public List<CompanyInformation> GetExternalCompanies()
        {
            var query = new Queries();
            var companies = query.GetCompaniesByType("ExternalCompany")
                                 .Select(company => ClassConverter.CopyCompanyToCompanyInformation(company));
            return companies.ToList<CompanyInformation>();
        }

        public Boolean IsCompanyInternal(int CompanyID)
        {
            // This is an exact, case-sensitive match on the type name, so a company of any other
            // type makes both this and IsCompanyExternal return false.
            if (GetCompany(CompanyID).CompanyType == "InternalCompany")
            {
                return true;
            }
            return false;
        }
        public Boolean IsCompanyExternal(int CompanyID)
        {
            if (GetCompany(CompanyID).CompanyType == "ExternalCompany")
            {
                return true;
            }
            return false;
        }
       

        public List<CompanyInformation> GetInternalCompanies()
        {
            var query = new Queries();
            var companies =
                query.GetCompaniesByType("InternalCompany")
                     .Select(company => ClassConverter.CopyCompanyToCompanyInformation(company));
            return companies.ToList<CompanyInformation>();
        }

        public void SaveCompany(CompanyInformation company)
        {
            CheckValidity(company);
            var query = new Queries();
            var companyBO = new Company();
            // An existing company is loaded through this same Queries instance so that the copy
            // below writes onto an entity this instance's SubmitChanges will save; for ID 0 the
            // copy fills the blank Company, which goes to InsertCompany.
            if (company.CompanyID != 0)
            {
                companyBO = query.GetCompany(company.CompanyID);
            }
            companyBO = ClassConverter.CopyCompanyInformationToCompany(company, companyBO);
            if (company.CompanyID != 0)
            {
                query.SubmitChanges();
                return;
            }
            query.InsertCompany(companyBO);
        }

        private void CheckValidity(CompanyInformation company)
        {
            // Throws database exception "901" before anything is loaded or written.
            if (DoesCompanyExist(company))
            {
                throw CruxExceptionManager.CreateNewDatabaseException("901");
            }
        }

        public Boolean DoesCompanyExist(CompanyInformation company)
        {
            var query = new Queries();
            var existingCompany = query.GetCompany(company.CompanyName);
            if (existingCompany != null)
            {
                // A name match clashes only when it belongs to another ID. Re-saving company 5
                // under its own name gives false, while company 5 taking a name held by company 7
                // gives true.
                if (existingCompany.CompanyID != company.CompanyID)
                {
                    return true;
                }
            }
            return false;
        }

        public void DeleteCompany(int CompanyID)
        {
            var query = new Queries();
            var company = query.GetCompany(CompanyID);
            // Departments are deleted before the company that owns them. Both delete calls get
            // false, and then one SubmitChanges on this instance follows.
            var departments = company.Departments.Select(department => department);
            query.DeleteDepartments(departments, false);
            query.DeleteCompany(company, false);
            query.SubmitChanges();
        }
		
		public List<CompanyInformation> GetCompaniesRepresentedBy(int RepresentativeId)
        {
			return GetCompaniesRepresentedByEnumerableList(RepresentativeId).ToList();            
        }

        public IEnumerable<CompanyInformation> GetCompaniesRepresentedByEnumerableList(int RepresentativeId)
        {
            var query = new Queries();
            return query.GetCompaniesRepresentedBy(RepresentativeId)
                                .Select(company => ClassConverter.CopyCompanyToCompanyInformation(company));
        }

        public CompanyInformation GetCompany(string CompanyName)
        {
            // Unlike the ID overload, this has no empty-DTO shortcut, and the name goes straight
            // to the lookup.
            var query = new Queries();
            var company = query.GetCompany(CompanyName);
            return ClassConverter.CopyCompanyToCompanyInformation(company);            
        }

    }
}
