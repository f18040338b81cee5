/*
 * Converts departments between the Queries data layer and DepartmentInformation DTOs for listing
 * by company or user, single lookup, save and delete. Saving checks that no other department in
 * the same company has the name, then either updates a department loaded through the same Queries
 * instance or inserts a new one. ID 0 marks a new department throughout.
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
    public class DepartmentFacade
    {
        public List<DepartmentInformation> GetDepartments(int CompanyID)
        {
            var query = new Queries();
            var departments = query.GetDepartments(CompanyID)
                                   .Select(department => ClassConverter.CopyDepartmentToDepartmentInformation(department));
            return departments.ToList<DepartmentInformation>();
        }

        public List<DepartmentInformation> GetDepartmentsForUser(int UserID)
        {
            var query = new Queries();
                var departments = query.GetDepartmentsForUser(UserID)
                                   .Select(department => ClassConverter.CopyDepartmentToDepartmentInformation(department));
                return departments.ToList<DepartmentInformation>();
        }
        public DepartmentInformation GetDepartment(int DepartmentID)
        {
            // ID 0 means an unsaved department, so an empty DTO is returned without querying.
            if (DepartmentID == 0)
            {
                return new DepartmentInformation();
            }
            var query = new Queries();
            var department = query.GetDepartment(DepartmentID);
            return ClassConverter.CopyDepartmentToDepartmentInformation(department);
        }

        public void SaveDepartment(DepartmentInformation department)
        {
            CheckValidity(department);
            var query = new Queries();
            var departmentBO = new Department();
            // Loading through the same Queries instance lets the later SubmitChanges write the
            // copied fields; for ID 0 the blank Department is filled and passed to
            // InsertDepartment.
            if (department.DepartmentID != 0)
            {
                departmentBO = query.GetDepartment(department.DepartmentID);
            }
            departmentBO = ClassConverter.CopyDeparmentInformationToDepartment(department, departmentBO);
            if (department.DepartmentID != 0)
            {
                query.SubmitChanges();
                return;
            }
            query.InsertDepartment(departmentBO);
        }

        private void CheckValidity(DepartmentInformation department)
        {
            // Names only need to be unique within a company, and a clash throws database exception
            // "902".
            if (DoesDepartmentNameExistInCompany(department, department.CompanyName))
            {
                throw CruxExceptionManager.CreateNewDatabaseException("902");
            }
        }

        public Boolean DoesDepartmentNameExistInCompany(DepartmentInformation department,string CompanyName)
        {
            var query = new Queries();
            // The lookup takes company name first, then department name. A match counts only if
            // its ID differs, so re-saving department 3 under its own name passes, but a new
            // department (ID 0) clashes with any stored one whose ID isn't 0.
            var existingDepartment = query.GetDepartment(CompanyName, department.DepartmentName);
            if (existingDepartment != null)
            {
                if (existingDepartment.DepartmentID != department.DepartmentID)
                {
                    return true;
                }
            }
            return false;
        }

        public void DeleteDepartment(int DepartmentID)
        {
            var query = new Queries();
            var department = query.GetDepartment(DepartmentID);
            query.DeleteDepartment(department);
        }
    }
}
