// Stand-in for AjaxControlToolkit's AlwaysVisibleControlExtender (not on NuGet): instead of the
// toolkit's script it pins the target control to a side of the browser window with CSS
// (position: fixed), so it stays in view while the page scrolls. It renders nothing itself.
using System.Web.UI;
using System.Web.UI.WebControls;

namespace AjaxControlToolkit
{
    public enum VerticalSide { Top = 0, Middle = 1, Bottom = 2 }

    public enum HorizontalSide { Left = 0, Center = 1, Right = 2 }

    public class AlwaysVisibleControlExtender : ExtenderControlBase
    {
        public VerticalSide VerticalSide { get; set; }
        public HorizontalSide HorizontalSide { get; set; }
        public int VerticalOffset { get; set; }
        public int HorizontalOffset { get; set; }

        protected override void OnPreRender(System.EventArgs e)
        {
            base.OnPreRender(e);
            WebControl target = FindTargetControl() as WebControl;
            if (target == null)
                return;
            target.Style[HtmlTextWriterStyle.Position] = "fixed";
            string vertical = VerticalSide == VerticalSide.Bottom ? "bottom" : "top";
            target.Style[vertical] = VerticalSide == VerticalSide.Middle ? "50%" : VerticalOffset + "px";
            string horizontal = HorizontalSide == HorizontalSide.Right ? "right" : "left";
            target.Style[horizontal] = HorizontalSide == HorizontalSide.Center ? "50%" : HorizontalOffset + "px";
        }

        protected override void Render(HtmlTextWriter writer)
        {
        }
    }
}
