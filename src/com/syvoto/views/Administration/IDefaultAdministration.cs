/*
 * The page reports UserID and receives one Show flag for each administration section.
 */
namespace com.syvoto.views.Administration
{
    public interface IDefaultAdministration
    {
        int UserID { get; }
        bool ShowManageAllCompanies { set; }
        bool ShowCompaniesToUsers { set; }
        bool ShowManageMyCompany { set; }
        bool ShowResetMyPassword { set; }
        bool ShowManageRoles { set; }
        bool ShowEmalNotification { set; }
    }
}
