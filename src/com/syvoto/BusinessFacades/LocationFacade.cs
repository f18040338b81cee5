/*
 * Converts locations between the Queries data layer and LocationInformation DTOs. It lists them by
 * company, for all companies, for internal companies or by representative, and also handles single
 * lookup, save and delete. Saving checks that no other location in the same company has the name,
 * then updates a location loaded through the same Queries instance or inserts a new one. ID 0
 * marks a new location.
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
    public class LocationFacade
    {
         public List<LocationInformation> GetLocations(int CompanyID)
        {
            var query = new Queries();
            var locations = query.GetLocations(CompanyID)
                                 .Select(location => ClassConverter.CopyLocationToLocationInfomration(location));
            return locations.ToList<LocationInformation>();
        }

        public List<LocationInformation> GetAllLocations()
        {
            var query = new Queries();
            var locations = query.GetAllLocations()
                                 .Select(location => ClassConverter.CopyLocationToLocationInfomration(location));
            return locations.ToList<LocationInformation>();
        }
        public LocationInformation GetLocation(int LocationID)
        {
            // ID 0 means an unsaved location, so an empty DTO is returned without querying.
            if (LocationID == 0)
            {
                return new LocationInformation();
            }
            var query = new Queries();
            var location = query.GetLocation(LocationID);
            return ClassConverter.CopyLocationToLocationInfomration(location);
        }
        public void SaveLocation(LocationInformation location)
        {
            CheckValidity(location);
            var query = new Queries();
            var locationBO = new Location();
            // Loading through this Queries instance lets SubmitChanges save the copied fields; for
            // ID 0 the blank Location is filled and given to InsertLocation.
            if (location.LocationID != 0)
            {
                locationBO = query.GetLocation(location.LocationID);
            }
            locationBO = ClassConverter.CopyLocationInformationToLocation(location, locationBO);
            if (location.LocationID != 0)
            {
                query.SubmitChanges();
                return;
            }
            query.InsertLocation(locationBO);
        }
        private void CheckValidity(LocationInformation location)
        {
            // A name clash within the company throws database exception "903".
            if (DoesLocationExist(location, location.CompanyName))
            {
                throw CruxExceptionManager.CreateNewDatabaseException("903");
            }
        }

        public Boolean DoesLocationExist(LocationInformation location,string CompanyName)
        {
            var query = new Queries();
            // Unlike the department lookup, this takes location name first and company name
            // second. A match clashes only if its ID differs, so re-saving location 8 under its
            // own name passes.
            var existingLocation = query.GetLocation(location.LocationName, CompanyName);
            if (existingLocation != null)
            {
                if (existingLocation.LocationID != location.LocationID)
                {
                    return true;
                }
            }
            return false;
        }

        public void DeleteLocation(int LocationID)
        {
            var query = new Queries();
            var location = query.GetLocation(LocationID);
            query.DeleteLocation(location);
        }

        /// <summary>
        /// Selects locations whose company has the exact type name "InternalCompany", the same
        /// string IsCompanyInternal checks.
        /// </summary>
        public List<LocationInformation> GetAllInternalLocations()
        {
            var query = new Queries();
            var locations =
                query.GetLocationsByCompanyType("InternalCompany")
                     .Select(location => ClassConverter.CopyLocationToLocationInfomration(location));
            return locations.ToList<LocationInformation>();
        }

        public List<LocationInformation> GetLocationsRepresentedBy(int RepresentativeID)
        {
            var query = new Queries();
            var locations =
                query.GetLocationsRepresentedBy(RepresentativeID)
                     .Select(location => ClassConverter.CopyLocationToLocationInfomration(location));
            return locations.ToList<LocationInformation>();
        }
    }
}
