/*
 * Reads roles as RoleInformation DTOs, filtered by company, by privilege name, by user or by
 * company type, and also saves and deletes roles. SaveRole first rejects a name already used by
 * another role. It then loads or creates the Role entity and inserts it if it is new. Next, it
 * syncs the role's privilege links and company-type links against the ID lists it was given. It
 * finishes with one SubmitChanges on the same Queries instance. Every public method creates its
 * own Queries.
 */
using System;
using System.Collections.Generic;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.web.wrokflows;
using com.syvoto.BusinessObjects;
using System.Linq;
using com.syvoto.DTOs;
using com.syvoto.exceptions;

namespace com.syvoto.BusinessFacades
{
    public class RoleFacade
    {
       public List<RoleInformation> GetAllRoles(int companyid)
       {
           Queries query = new Queries(); 

           IEnumerable<RoleInformation> roleList = (query.GetRoles(companyid)).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roleList.ToList();
       }

       public List<RoleInformation> GetAllRoles()
       {
           Queries query = new Queries(); 

           IEnumerable<RoleInformation> roleList = (query.GetAllRoles()).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roleList.ToList();
       }

       public List<RoleInformation> GetNonSuperAdminisativeRoles(int companyid)
       {
           Queries query = new Queries();

           // This excludes roles that hold the privilege named "SuperAdministrative", the same
           // name that GetSuperAdministativeRoles filters on.
           IEnumerable<RoleInformation> roleList = (query.GetRolesNotHavingPrivilage(companyid, "SuperAdministrative")).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roleList.ToList();
       }

       public List<RoleInformation> GetRolesForUser(int userid)
       {
           Queries query = new Queries(); 
           IEnumerable<RoleInformation> roleList = (query.GetRolesForUser(userid)).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roleList.ToList();
       }

       public List<RoleInformation> GetAdministrativeRoles()
       {
           return GetRolesByPrivilage("Administrative");
       }

       public List<RoleInformation> GetSuperAdministativeRoles()
       {
           return GetRolesByPrivilage("SuperAdministrative");
       }

       /// <summary>
       /// This calls the string overload of query.GetRoles, which matches by privilege name. The
       /// int overload used by GetAllRoles(int) filters by company instead.
       /// </summary>
       public List<RoleInformation> GetRolesByPrivilage(string PrivilageName)
       {
           Queries query = new Queries(); 

           IEnumerable<RoleInformation> roleList = (query.GetRoles(PrivilageName)).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roleList.ToList();
       }


       /// <summary>
       /// Only the role names are kept, in the order returned by GetRolesByPrivilage.
       /// </summary>
       public List<string> GetRoleNamesByPrivilage(string PrivilageName)
       {
           return GetRolesByPrivilage(PrivilageName).Select(p => p.RoleName).ToList();
       }

       public List<RoleInformation> GetRoles()
       {
           Queries query = new Queries(); 

           IEnumerable<RoleInformation> roles = (query.GetAllRoles()).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roles.ToList();
       }

       public RoleInformation GetRole(int RoleID)
       {   
           // An ID of 0 denotes a new role, so an empty DTO is returned without touching the
           // database.
           if (RoleID == 0)
           { return new RoleInformation(); }

           Queries query = new Queries();
           Role role = query.GetRole(RoleID);

          return ClassConverter.CopyRoleToRoleInformation(role);
       }

       public void SaveRole(RoleInformation role, List<int> privilageIDList, List<int> companyTypeIDList)
       {
           // Validation runs before any entity is loaded or changed. A duplicate name throws the
           // database exception with code "910".
           CheckValidity(role);

           Queries query = new Queries();
           Role dbRole = new Role();
           // For an existing role, the DTO is copied onto the loaded entity, so the update is made
           // on that object rather than on a new one.
           if (role.RoleID != 0)
           { 
               dbRole = query.GetRole(role.RoleID);
           }

           dbRole = ClassConverter.CopyRoleInformationToRole(role, dbRole);
            
           if (role.RoleID == 0)
           {
               // Only new roles are inserted. Existing ones were loaded from this same Queries
               // instance, which the final SubmitChanges acts on.
               query.InsertRole(dbRole, false);
           }
           
           SavePrivilagesForRole(dbRole, privilageIDList, query);
          
           SaveCompanyTypesForRole(dbRole, companyTypeIDList, query);      
           
           query.SubmitChanges();
       }

       /// <summary>
       /// Makes the role's company-type links match companyTypeIDList. For example, existing links
       /// {1,2} and a list of {2,3} remove link 1, add link 3 and keep link 2.
       /// </summary>
       private void SaveCompanyTypesForRole(Role dbRole, List<int> companyTypeIDList, Queries query)
       {
            IEnumerable<RolesByCompanyType> roleCompanyTypes = dbRole.RolesByCompanyTypes;

            //Check for deleted ones
            foreach (RolesByCompanyType roleCompanyType in roleCompanyTypes)
            {
                if (!companyTypeIDList.Contains(roleCompanyType.CompanyTypeID))
                {
                    query.RemoveCompanyTypesFromRole(roleCompanyType, false);
                }
            }

            foreach (int companyTypeID in companyTypeIDList)
            {
                int id = companyTypeID;
                // The lambda uses the local copy id of the loop value. A link is added only when
                // no existing link has that company type.
                if (roleCompanyTypes.Where(p => p.CompanyTypeID == id).Count() == 0)
                {
                    RolesByCompanyType roleCompanyType = new RolesByCompanyType();
                    roleCompanyType.CompanyTypeID = companyTypeID;
                    roleCompanyType.RoleID = dbRole.RoleID;
                    dbRole.RolesByCompanyTypes.Add(roleCompanyType);

                }
            }
       }
        
       /// <summary>
       /// Makes the role's privilege links match privilageIDList, using the same remove-then-add
       /// pattern as the company-type sync.
       /// </summary>
       private void SavePrivilagesForRole(Role dbRole, List<int> privilageIDList, Queries query)
       {
           IEnumerable<RolePrivilage> rolePrivilages = dbRole.RolePrivilages;

           //Check for deleted ones
           foreach (RolePrivilage rolePrivilage in rolePrivilages)
           {
               if (!privilageIDList.Contains(rolePrivilage.PrivilageID))
               {
                   query.RemovePrivilagesFromRole(rolePrivilage, false);
               }
           }

           foreach (int privilageID in privilageIDList)
           {
               int id = privilageID;
               // New links are added to the role's own collection with the role's current RoleID,
               // rather than through a separate insert call.
               if (rolePrivilages.Where(p => p.PrivilageID == id).Count() == 0)
               {
                   RolePrivilage rolePrivilage = new RolePrivilage();

                   rolePrivilage.PrivilageID = privilageID;
                   rolePrivilage.RoleID = dbRole.RoleID;
                   dbRole.RolePrivilages.Add(rolePrivilage);
               }
           }

       }

       /// <summary>
       /// Loads the role by ID and passes that entity to query.DeleteRole. No SubmitChanges is
       /// called here.
       /// </summary>
       public void DeleteRole(int RoleID)
       {
           Queries query = new Queries();
           Role role = query.GetRole(RoleID);

           query.DeleteRole(role); 
       }

       private void CheckValidity(RoleInformation role)
       {
           if (DoesRoleExist(role))
           {
               throw CruxExceptionManager.CreateNewDatabaseException("910");
           }
       }

       /// <summary>
       /// A role counts as a duplicate only when its name belongs to a different RoleID. Saving a
       /// role under its own name passes, while a new role (ID 0) with a taken name returns true.
       /// </summary>
       public bool DoesRoleExist(RoleInformation role)
       {
           Queries query = new Queries();
           Role dbRole = query.GetRole(role.RoleName);

           if (dbRole != null)
           {
               if (dbRole.RoleID != role.RoleID)
               {  return true; }
           }

           return false;
       }

       //CompanyType - Name attribute
       public List<RoleInformation> GetRolesByCompanyType(string CompanyType)
       {
           Queries query = new Queries();
           IEnumerable<RoleInformation> roleList = (query.GetRolesByCompanyType(CompanyType)).Select(role => ClassConverter.CopyRoleToRoleInformation(role));
           return roleList.ToList();
       }

    }
}
