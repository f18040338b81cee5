namespace com.syvoto.views
{
    /// <summary>
    /// The sign-in page as LoginController drives it.
    /// </summary>
    public interface ILogin
    {
        string UserName { get; }
        string Password { get; }
        bool AccessDenied { set; }
        bool IsPasswordExpirationWarningVisible { set; }
        int PasswordExpirationWarningDays { set; }
    }
}
