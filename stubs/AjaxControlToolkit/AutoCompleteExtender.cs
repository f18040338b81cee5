// Stand-in for AjaxControlToolkit's AutoCompleteExtender (not on NuGet). The site holds no lookup
// service for it to call, so it keeps its context key and renders no script: the text box it
// extends works as a plain text box.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public class AutoCompleteExtender : ExtenderControlBase
    {
        /// <summary>
        /// The value the extender would pass to its lookup service with each request.
        /// </summary>
        public string ContextKey
        {
            get { return (string)ViewState["ContextKey"] ?? ""; }
            set { ViewState["ContextKey"] = value; }
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
