/*
 * Runs the company list and edit form, switching the view between List and Edit modes.
 * SwitchToListMode resets the form and reloads all companies and the add/edit feature switches.
 * OpenCompany loads one company and the selectable company types into Edit mode, and CreateCompany
 * does the same with ID 0. Save and delete return to the list on success; on failure they log the
 * exception and set an error on the view, leaving its mode unchanged. Before deleting, the company
 * is passed to a configured processor if one exists.
 */
using System;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.contracts.Plugins;
using com.syvoto.DTOs;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.exceptions;
using com.syvoto.views.Administration;
using com.syvoto.views.Enums;
namespace com.syvoto.controllers.Administration
{
    public class ManageCompaniesController
	{
        private IManageCompanies _view;

        public ManageCompaniesController(IManageCompanies view)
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


        public void OpenCompany(int CompanyID)
        {
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            var facade = new CompanyTypeFacade();
            CompanyInformation companyInfo = securityManager.GetCompany(CompanyID);
            _view.AllowedCompanyTypes = facade.GetAllCompanyTypes();
            _view.CurrentCompany = companyInfo;
            // An existing company (positive ID) can be renamed only when the EditOrganizationName
            // feature is on. For an ID of 0 or below, as from CreateCompany, the name is always
            // editable.
            if (CompanyID > 0)
                _view.IsEditCompanyNameSupported = featureManager.IsFeatureSupported("EditOrganizationName");
            else
                _view.IsEditCompanyNameSupported = true;
            // Clears any error left by an earlier failed save or delete.
            _view.ErrorDetails = null;
            _view.FormMode = FormMode.Edit;
        }

        public void CreateCompany()
        {
            OpenCompany(0);
        }

        public void SaveCompany()
        {
            try
            {
                var facade = new CompanyFacade();
                facade.SaveCompany(_view.CurrentCompany);

                // This is reached only when the save succeeds, so a failed save keeps the entered
                // company on the form.
                SwitchToListMode();
            }
            catch (CruxDatabaseException ex)
            {
                // A database error carries its own error name or code, which selects the
                // application error shown; any other exception is reported under the fixed code
                // 101.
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
            IFeatureManager featureManager = FeatureManagerFactory.GetFeatureManager();
            ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
            _view.ErrorDetails = null;
            _view.CurrentCompany = new CompanyInformation();
            _view.IsAddCompanySupported = featureManager.IsFeatureSupported("AddCompany");
            _view.IsEditCompanySupported = featureManager.IsFeatureSupported("EditCompany");
            _view.Companies = securityManager.GetAllCompanies();
            _view.FormMode = FormMode.List;
        }

        public void CancelAddEdit()
        {
            SwitchToListMode();
        }

        public void DeleteCompany(int CompanyID)
        {
            try
            {
                var facade = new CompanyFacade();

                //If a processor exists, fire the pre-process action
                ICruxSecurityManager securityManager = CruxSecurityManagerFactory.GetSecurityManager();
                CompanyInformation companyInfo = securityManager.GetCompany(CompanyID);
                // The processor is looked up by its configuration name. If it is not null and does
                // not implement IProcessor<CompanyInformation>, the cast throws, and the general
                // catch reports that error.
                IProcessor<CompanyInformation> processor = (IProcessor<CompanyInformation>)CruxConfigurationManager.GetProcessor("CompanyProcessor");
                // The pre-process action runs before the delete, while the company record still
                // exists, and an exception from it stops the delete.
                if (processor != null)
                    processor.FirePreprocessAction(companyInfo);

                //Delete the company
                facade.DeleteCompany(CompanyID);

                //Change back to List Mode!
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

        public void OpenCompanyAdministrationView(int CompanyID)
        {
            NavigationController.OpenView("ManageCompany", CompanyID);
        }

        public void RedirectToPreviousPage()
        {
            NavigationController.OpenView("Administration");
        }
    }
}
