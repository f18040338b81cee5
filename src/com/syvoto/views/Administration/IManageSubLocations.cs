/*
 * The page reports LocationID and CurrentSubLocation, and receives the sub-location list, the form
 * mode and the error details.
 */
using System.Collections.Generic;
using com.syvoto.DTOs;
using com.syvoto.DTOs.Configuration;
using com.syvoto.views.Enums;

namespace com.syvoto.views.Administration
{
    public interface IManageSubLocations
    {
        int LocationID { get; }
        List<SubLocationInformation> SubLocations { set; }
        SubLocationInformation CurrentSubLocation { get; set; }
        FormMode FormMode { set; }
        ErrorInformation ErrorDetails { set; }
    }
}
