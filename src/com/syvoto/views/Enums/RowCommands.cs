namespace com.syvoto.views.Enums
{
    /// <summary>
    /// The CommandName values that the grids send; the pages parse them with Enum.Parse. Names of
    /// one action share its value. "Page" is what the grids' pager links send.
    /// </summary>
    public enum RowCommands
    {
        Edit = 0,
        EditRow = Edit,
        Eidt = Edit,
        Delete = 1,
        DeleteRow = Delete,
        ConfigureCompany = 2,
        Sublocations = 3,
        Permissions = 4,
        ViewDetails = 5,
        ResetUserPassword = 6,
        Page = 7
    }
}
