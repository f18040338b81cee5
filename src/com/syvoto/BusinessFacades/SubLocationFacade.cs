/*
 * Reads, saves and deletes sub-locations that belong to a parent location, converting them to
 * SubLocationInformation DTOs. SaveSubLocation first rejects a name already used by another
 * sub-location under the same parent, throwing code "904". It then either updates the loaded
 * record and calls SubmitChanges, or inserts a new one.
 */
using System.Collections.Generic;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.BusinessObjects;
using System.Linq;
using com.syvoto.DTOs;
using com.syvoto.exceptions;

namespace com.syvoto.BusinessFacades
{ 
   public class SubLocationFacade
    {
       public List<SubLocationInformation> GetSubLocations(int LocationID)
       {
           Queries query = new Queries();

           IEnumerable<SubLocationInformation> subLocations = (query.GetSubLocations(LocationID)).Select(subLocation => ClassConverter.CopySubLocationToSubLocationInfomration(subLocation));
           return subLocations.ToList();
       }

       public SubLocationInformation GetSubLocation(int SubLocationID)
       {
           // An ID of 0 denotes a new sub-location, so an empty DTO is returned without querying.
           if (SubLocationID == 0)
           { return new SubLocationInformation(); }

           Queries query = new Queries();
           SubLocation dbSubLocation = query.GetSubLocation(SubLocationID);
           return ClassConverter.CopySubLocationToSubLocationInfomration(dbSubLocation);
       }

       public void SaveSubLocation(SubLocationInformation subLocation)
       {
           CheckValidity(subLocation);

           Queries query = new Queries();
           SubLocation dbSubLocation = new SubLocation();
           if (subLocation.SubLocationID != 0)
           {
               dbSubLocation = query.GetSubLocation(subLocation.SubLocationID);
           }

           dbSubLocation = ClassConverter.CopySubLocationInformationToSubLocation(subLocation, dbSubLocation);

           // An existing record is persisted through SubmitChanges, and a new one through
           // InserSubLocation. This method calls SubmitChanges only in the update branch.
           if (subLocation.SubLocationID != 0)
               query.SubmitChanges();
           else
               query.InserSubLocation(dbSubLocation);

       }

       private void CheckValidity(SubLocationInformation subLocation)
       {
           if (DoesSubLocationExist(subLocation.ParentLocationID, subLocation))
           {
               throw CruxExceptionManager.CreateNewDatabaseException("904");
           }
       }
       /// <summary>
       /// Name uniqueness is checked only within locationID. For example, a name taken by
       /// sub-location 7 under the same parent blocks saving sub-location 9, but not re-saving
       /// sub-location 7.
       /// </summary>
       public bool DoesSubLocationExist(int locationID, SubLocationInformation subLocation)
       {
           Queries query = new Queries();
           SubLocation existingSubLocation = query.GetSubLocation(locationID, subLocation.SubLocationName);

           if (existingSubLocation != null)
           {
               if (subLocation.SubLocationID != existingSubLocation.SubLocationID)
               {
                   return true;
               }
           }
           return false;
       }

       /// <summary>
       /// Loads the sub-location by ID and passes that entity to query.DeleteSubLocation.
       /// </summary>
       public void DeleteSubLocation(int SubLocationID)
       {
           Queries query = new Queries();
           SubLocation subLocation = query.GetSubLocation(SubLocationID);
           query.DeleteSubLocation(subLocation);
       }
    }
}
