/*
 * Each getter returns a fixed text whose placeholder the caller fills in; the company list puts
 * the filled text in the confirm prompt of a row's delete button, as CompanyTests checks, so a
 * change here changes what the test expects.
 */
namespace com.syvoto.views.Administration
{
    /// <summary>
    /// Texts the administration pages show; "{0}" takes the name of the row concerned.
    /// </summary>
    public class UILiterals
    {
        public string DeleteCompanyConfirmation { get { return "Are you sure you want to delete the company {0}?"; } }
        public string DeleteLocationConfirmation { get { return "Are you sure you want to delete the location {0}?"; } }
        public string DeleteSubLocationConfirmation { get { return "Are you sure you want to delete the sublocation {0}?"; } }
        public string DeleteDepartmentConfirmation { get { return "Are you sure you want to delete the department {0}?"; } }
        public string DeleteRoleConfirmation { get { return "Are you sure you want to delete the role {0}?"; } }
        public string DeleteUserConfirmation { get { return "Are you sure you want to delete the user {0}?"; } }
    }
}
