using com.syvoto.configuration;
using com.syvoto.views.Common;

namespace com.syvoto.controllers.Common
{
    public class ErrorController
    {
        //For view injection
        private IError _view;

        //Now tell the controller what is the view it going to handle.
        //Do not use any IWebPage or WebForm base class for this purpose
        public ErrorController(IError view)
        {
            _view = view;
        }

        //Loads the error information for the view.
        //Basically a compulsary method that needs to be present for controller.
        public void InitView(bool IsPostBack)
        {
            this._view.ErrorInformation = CruxConfigurationManager.GetErrorInformation(this._view.ErrorCode);
        }



        
    }
}
