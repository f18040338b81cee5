/*
 * Holds SMTP delivery settings: server, port, sign-in name and password, sender address, HTML and
 * SSL flags, template folder and a Notify flag. Each one is a field behind a plain get/set
 * property. Fields start as empty strings, zero and false, so an unconfigured instance returns no
 * null strings until a caller sets one. The setters do no checks, so null strings or a negative
 * port are stored as given.
 */
namespace com.syvoto.configuration.DTOs
{
    public class EmailNotificationInformation
    {
        private string _SmtpServer = "";
        private string _UserName = "";
        private string _EmailPassword = "";
        private int _Port = 0;
        private string _FromAddress = "";
        private bool _SendInHtml = false;
        private string _TemplateFolder = "";
        private bool _Notify = false;
        private bool _UseSSL = false;

        public string SmtpServer
        {
            get { return _SmtpServer; }
            set { _SmtpServer = value; }
        }

        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }

        public string EmailPassword
        {
            get { return _EmailPassword; }
            set { _EmailPassword = value; }
        }

        public int Port
        {
            get { return _Port; }
            set { _Port = value; }
        }

        public string FromAddress
        {
            get { return _FromAddress; }
            set { _FromAddress = value; }
        }

        public bool SendInHtml
        {
            get { return _SendInHtml; }
            set { _SendInHtml = value; }
        }

        public string TemplateFolder
        {
            get { return _TemplateFolder; }
            set { _TemplateFolder = value; }
        }

        public bool Notify
        {
            get { return _Notify; }
            set { _Notify = value; }
        }

        public bool UseSSL
        {
            get { return _UseSSL; }
            set { _UseSSL = value; }
        }        
    }
}
