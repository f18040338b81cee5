/*
 * Returns privilege records as PrivilageInformation DTOs, either all of them or only those linked
 * to one role. Each call uses a new Queries instance and converts every record through
 * ClassConverter.
 */
using System.Collections.Generic;
using System.Linq;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.BusinessObjects;
using com.syvoto.DTOs;


namespace com.syvoto.BusinessFacades
{
    public class PrivilageFacade
    {
        public PrivilageFacade()
        {
        }
        public List<PrivilageInformation> GetPrivilages()
        {
            return GetAllPrivilagesEnumerableList().ToList();              
        }

        /// <summary>
        /// The Select is lazy, so conversion happens only when the sequence is enumerated.
        /// GetPrivilages forces this with ToList.
        /// </summary>
        public IEnumerable<PrivilageInformation> GetAllPrivilagesEnumerableList()
        { 
            Queries query=new Queries();
            return query.GetAllPrivilages().Select(privilage => ClassConverter.CopyPrivilageToPrivilageInformation(privilage));
        }


        public List<PrivilageInformation> GetPrivilagesForRole(int RoleID)
        {
            Queries query = new Queries(); 

            // ToList on the next line runs the conversion before the method returns, so callers
            // get a finished list.
            IEnumerable<PrivilageInformation> privilages = (query.GetPrivilagesForRole(RoleID)).Select(privilage => ClassConverter.CopyPrivilageToPrivilageInformation(privilage));
            return privilages.ToList();
        }
    
    }
}
