/*
 * Lists and edits the sub-locations of the location whose ID the view holds, switching the view
 * between List and Edit modes. On first load it shows the list. Save and delete reload the list on
 * success; on failure they log the exception and set an error on the view. On save, a database
 * error keeps its own code.
 */
using System;
using com.syvoto.views.Administration;
using com.syvoto.exceptions;
using com.syvoto.DTOs;
using com.syvoto.BusinessFacades;
using com.syvoto.views.Enums;
using com.syvoto.logging.Enums;
using com.syvoto.logging;

namespace com.syvoto.controllers.Administration
{
	public class ManageSubLocationsController
	{
		private IManageSubLocations _view;

		public ManageSubLocationsController(IManageSubLocations view)
		{
			_view = view;
		}

		public void InitView(bool IsPostBack)
		{
			if (!IsPostBack)
			{
				SwitchToListMode();
			}
		}

		public void OpenSubLocation(int SubLocationID)
		{
			var facade = new SubLocationFacade();
			var subLocation = new SubLocationInformation();
			// CreateSubLocation passes 0, so the facade's result for that ID becomes the new-entry
			// form.
			subLocation = facade.GetSubLocation(SubLocationID);
			_view.CurrentSubLocation = subLocation;
			_view.FormMode = FormMode.Edit;
		}

		public void CreateSubLocation()
		{
			OpenSubLocation(0);
		}

		public void SaveSubLocation()
		{
			try
			{
				var facade = new SubLocationFacade();
				facade.SaveSubLocation(_view.CurrentSubLocation);

				SwitchToListMode();          
			}
			catch (CruxDatabaseException ex)
			{
				ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
				_view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError(ex.ErrorNameOrCode, ex.Message);
			}
			catch (Exception ex)
			{
				ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
				_view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
			}
		}

		public void SwitchToListMode()
		{
			_view.ErrorDetails = null;
			_view.CurrentSubLocation = new SubLocationInformation();
			var facade = new SubLocationFacade();
			// The list is scoped to the view's LocationID, which must be set before the first
			// load.
			_view.SubLocations = facade.GetSubLocations(_view.LocationID);
			_view.FormMode = FormMode.List;
		}

		public void CancelAddEdit()
		{
			SwitchToListMode();
		}

		public void DeleteSubLocation(int SubLocationID)
		{
			try
			{
				var facade = new SubLocationFacade();
				facade.DeleteSubLocation(SubLocationID);
	
				//Change back to List Mode!
				SwitchToListMode();
			}
			catch (Exception ex)
			{
				// Delete has only the general handler, so every failure is reported as code 101.
				ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Error, ex.StackTrace);
				_view.ErrorDetails = CruxApplicationErrorManager.GetApplicationError("101", ex.Message);
			}

		}
	}
}
