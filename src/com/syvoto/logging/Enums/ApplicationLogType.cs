/*
 * Categories for log entries; the logger stores each member's name as text.
 */
namespace com.syvoto.logging.Enums
{
    public enum ApplicationLogType
    {
        Database=0,
        Security=1,
        Application=2,
        Notification=3,
        Workflow=4,
        Conifguration=5,
        Error=6,
        Exception=7,
        EmailNotification=8
    }
}
