using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace com.syvoto.items.navigationstrip
{
    /// <summary>
    /// The breadcrumb: links from Home down to the node the page is at, the last one as plain
    /// text, with the closed-arrow image between them. The trail is kept in view state, so a
    /// postback that sets no node shows the last one again.
    /// </summary>
    public class VistaAddressBar : WebControl
    {
        /// <summary>
        /// The node whose trail the bar shows.
        /// </summary>
        public UrlTreeNode Tree
        {
            set
            {
                List<string> trail = new List<string>();
                for (UrlTreeNode node = value; node != null; node = node.Parent)
                    trail.InsertRange(0, new[] { node.Title, node.Url ?? "" });
                ViewState["Trail"] = trail.ToArray();
            }
        }

        public string ClosedImageUrl
        {
            get { return (string)ViewState["ClosedImageUrl"] ?? ""; }
            set { ViewState["ClosedImageUrl"] = value; }
        }

        protected override void RenderContents(HtmlTextWriter writer)
        {
            string[] trail = ViewState["Trail"] as string[];
            if (trail == null)
                return;
            for (int i = 0; i < trail.Length; i += 2)
            {
                if (i > 0)
                {
                    if (ClosedImageUrl.Length > 0)
                    {
                        writer.AddAttribute(HtmlTextWriterAttribute.Src, ResolveUrl(ClosedImageUrl));
                        writer.AddAttribute(HtmlTextWriterAttribute.Alt, ">");
                        writer.RenderBeginTag(HtmlTextWriterTag.Img);
                        writer.RenderEndTag();
                    }
                    else
                        writer.Write(" &gt; ");
                }
                bool isLink = i + 2 < trail.Length && trail[i + 1].Length > 0;
                if (isLink)
                {
                    writer.AddAttribute(HtmlTextWriterAttribute.Href, ResolveUrl(trail[i + 1]));
                    writer.RenderBeginTag(HtmlTextWriterTag.A);
                }
                writer.WriteEncodedText(trail[i]);
                if (isLink)
                    writer.RenderEndTag();
            }
        }
    }
}
