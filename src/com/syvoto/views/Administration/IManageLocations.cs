/*
 * The page reports CompanyID and CurrentLocation, and receives the location list, the form mode
 * and the error details.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;

namespace com.syvoto.views.Administration
{
    public interface IManageLocations
    {
        int CompanyID { get; }
        List<LocationInformation> Locations { set; }
        LocationInformation CurrentLocation { get; set; }
        FormMode FormMode { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
