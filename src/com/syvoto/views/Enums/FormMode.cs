namespace com.syvoto.views.Enums
{
    /// <summary>
    /// A page shows either its list or its add/edit form. Controllers and pages name the two
    /// modes differently, so every name of a mode has that mode's value.
    /// </summary>
    public enum FormMode
    {
        List = 0,
        ListView = List,
        Browse = List,
        Read = List,
        Edit = 1,
        EditView = Edit,
        AddEdit = Edit
    }
}
