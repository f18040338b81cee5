/*
 * The page reports CompanyID and receives whether departments and locations can be managed.
 */
namespace com.syvoto.views.Administration
{
    public interface IManageCompany
    {
        int CompanyID { get; }
        bool ManageDepartments { set; }
        bool ManageLocations { set; }
    }
}
