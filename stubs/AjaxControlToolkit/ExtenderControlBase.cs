// Stand-in for AjaxControlToolkit (not on NuGet): the common base of its extenders, reduced to
// the target control that an extender works on.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderControlBase : Control
    {
        /// <summary>
        /// The ID of the control the extender works on, found in the extender's naming container.
        /// </summary>
        public string TargetControlID
        {
            get { return (string)ViewState["TargetControlID"] ?? ""; }
            set { ViewState["TargetControlID"] = value; }
        }

        protected Control FindTargetControl()
        {
            return TargetControlID.Length == 0 ? null : NamingContainer.FindControl(TargetControlID);
        }
    }
}
