namespace com.syvoto.views.Enums
{
    /// <summary>
    /// What a ManagedEntityName control names.
    /// </summary>
    public enum EntityNameType
    {
        PackageOrProject,
        Company,
        Location
    }
}
