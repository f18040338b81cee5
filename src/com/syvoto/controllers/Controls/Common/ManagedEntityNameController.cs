/*
 * Shows the name of a company or location and opens the screen where it is managed. On first load
 * the view's entity type decides the lookup: companies through the security manager, locations
 * through the location facade. Any other type leaves the name unset.
 */
using com.syvoto.BusinessFacades;
using com.syvoto.DTOs;
using com.syvoto.security;
using com.syvoto.views.Controls.Common;
using com.syvoto.views.Enums;

namespace com.syvoto.controllers.Controls.Common
{
    public class ManagedEntityNameController
    {
        private IManagedEntityName _view;

        public ManagedEntityNameController(IManagedEntityName view)
        {
            _view = view;
        }

        public void InitView(bool IsPostBack)
        {
            if (!IsPostBack)
            {
                ICruxSecurityManager SM = CruxSecurityManagerFactory.GetSecurityManager();
                LocationFacade LF = new LocationFacade();
                if (this._view.EntityType == EntityNameType.Company)
                {
                    this._view.EntityName = SM.GetCompany(this._view.EntityID).CompanyName;
                }
                else if (this._view.EntityType == EntityNameType.Location)
                {
                    this._view.EntityName = LF.GetLocation(this._view.EntityID).LocationName;
                }
            }
        }

        public void OpenEntityAdministrationView(int EntityID, EntityNameType EntityType)
        {
            if (EntityType == EntityNameType.Company)
            {
                NavigationController.OpenView("ManageCompany", EntityID);
            }
            else if (EntityType == EntityNameType.Location)
            {
                LocationFacade LF = new LocationFacade();
                LocationInformation LI = LF.GetLocation(EntityID);
                // The location is loaded first so that ManageLocations opens with the id of the
                // company that owns it.
                NavigationController.OpenView("ManageLocations", LI.CompanyID);
            }
        }
    }
}
