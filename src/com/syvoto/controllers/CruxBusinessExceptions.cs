/*
 * Fixed message texts: an opening and a closing phrase for a list of errors, plus the
 * password-mismatch message.
 */
namespace com.syvoto.controllers
{
    public class CruxBusinessExceptions
    {
        public const string ExceptionStartMessage = "Following Errors Were Encountered: ";
        public const string ExceptionEndMessage = " (In Case Of Cryptic Error Messages, Please Contact The Administrator.)";

        public const string PasswordsDoNotMatch = "New Password You Entered Does Not Match The Password You Entered As Confirmation.";
    }
}
