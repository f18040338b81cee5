/*
 * Returns, through the security manager, the list of companies associated with the user whose ID
 * is given.
 */
using System.Collections.Generic;
using com.syvoto.security;
using com.syvoto.DTOs;

namespace com.syvoto.controllers.Administration
{
	public class CurrentUserController
	{
        public List<CompanyInformation> GetCompaniesForUser(int userid)
        {
            var securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            return securityManager.GetCompaniesForUser(userid);
        }
	}
}
