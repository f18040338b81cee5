using com.syvoto.views.Enums;

namespace com.syvoto.views.Controls.Common
{
    /// <summary>
    /// Shows the name of the company or location that a page manages.
    /// </summary>
    public interface IManagedEntityName
    {
        int EntityID { get; }
        EntityNameType EntityType { get; }
        string EntityName { set; }
    }
}
