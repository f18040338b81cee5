using System;

namespace com.syvoto.items.navigationstrip
{
    /// <summary>
    /// One place in the site's breadcrumb: its title, its address (none for a leaf) and the node
    /// above it.
    /// </summary>
    [Serializable]
    public class UrlTreeNode
    {
        public string Name { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public UrlTreeNode Parent { get; set; }
    }
}
