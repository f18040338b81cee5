using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Text.RegularExpressions;
using System.Threading;
using com.syvoto.configuration;
using com.syvoto.security.EncryptionAndHashing;

namespace Crux.Tests.Support
{
    /// <summary>
    /// The data tests make for themselves, so that they don't depend on each other: unique names, companies
    /// and users written with parameterized SQL, and the passwords that mails carry.
    /// </summary>
    public static class TestData
    {
        public static string Unique(string prefix)
        {
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 10);
        }

        /// <summary>A unique user name that is also an e-mail address.</summary>
        public static string UniqueEmailAddress(string prefix)
        {
            return Unique(prefix) + "@mail.example";
        }

        /// <summary>The grid row (tr) showing the text in a cell.</summary>
        public static string Row(Browser browser, string text)
        {
            return Regex.Matches(browser.Html, "<tr>(.*?)</tr>", RegexOptions.Singleline).Cast<Match>()
                .Select(r => r.Value).FirstOrDefault(r => r.Contains(">" + WebUtility.HtmlEncode(text) + "<"));
        }

        /// <summary>The name (button) or postback target (link) of a control in the grid row showing the text.</summary>
        public static string InRow(Browser browser, string text, string control)
        {
            return WebUtility.HtmlDecode(Regex.Match(Row(browser, text), "(?:name=\"|__doPostBack\\(&#39;)([^\"&]*\\$" + control + ")[\"&]").Groups[1].Value);
        }

        /// <summary>Runs the SQL (parameters @p0, @p1, ...) on the site's database and returns the first value.</summary>
        public static object Sql(string sql, params object[] values)
        {
            WebHost.Begin();
            using (var connection = DatabaseConnectionFactory.CreateConnection(CruxConfigurationManager.GetCruxDBConnectionString()))
            {
                connection.Open();
                var command = connection.CreateCommand();
                command.CommandText = sql;
                for (int i = 0; i < values.Length; i++)
                {
                    var parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                return command.ExecuteScalar();
            }
        }

        public static int CompanyID(string name)
        {
            return Convert.ToInt32(Sql("SELECT \"CompanyID\" FROM dbo.\"Companies\" WHERE \"CompanyName\" = @p0", name));
        }

        /// <summary>A new company of the type; returns its id.</summary>
        public static int NewCompany(string name, string type = "ExternalCompany")
        {
            return Convert.ToInt32(Sql("INSERT INTO dbo.\"Companies\" (\"CompanyName\", \"CompanyTypeID\") SELECT @p0, \"CompanyTypeID\" " +
                "FROM dbo.\"CompanyTypes\" WHERE \"CompanyTypeName\" = @p1 RETURNING \"CompanyID\"", name, type));
        }

        /// <summary>A user of the company (and of the other companies) holding the roles, the password hashed as Crux.config says.</summary>
        public static void NewUser(string name, string password, int companyID, string[] roles, params int[] otherCompanies)
        {
            Sql("WITH u AS (INSERT INTO dbo.\"Users\" (\"UserName\", \"Password\", \"FirstName\", \"LastName\", \"CompanyID\", \"PasswordChangedOn\") " +
                "VALUES (@p0, @p1, 'Test', 'User', @p2, now()) RETURNING \"UserID\"), " +
                "c AS (INSERT INTO dbo.\"UserCompanies\" (\"UserID\", \"CompanyID\") SELECT \"UserID\", x FROM u, unnest(@p3) x) " +
                "INSERT INTO dbo.\"UserRoles\" (\"UserID\", \"RoleID\") SELECT u.\"UserID\", r.\"RoleID\" FROM u, dbo.\"Roles\" r WHERE r.\"RoleName\" = ANY(@p4)",
                name, Hasher.GetHash(password), companyID, new[] { companyID }.Concat(otherCompanies).ToArray(), roles);
        }

        /// <summary>Gives the user the role.</summary>
        public static void AddRole(string userName, string role)
        {
            Sql("INSERT INTO dbo.\"UserRoles\" (\"UserID\", \"RoleID\") SELECT u.\"UserID\", r.\"RoleID\" FROM dbo.\"Users\" u, dbo.\"Roles\" r " +
                "WHERE u.\"UserName\" = @p0 AND r.\"RoleName\" = @p1", userName, role);
        }

        /// <summary>
        /// The password in the mail to the user that carries the label ("Password" in CreateUser's mail,
        /// "New password" in ForgotPassword's), from the SMTP sink's folder.
        /// </summary>
        public static string MailedPassword(string userName, string label)
        {
            string folder = Path.Combine(WebHost.WebRoot, "App_Data/Mail/new");
            for (int i = 0; i < 50; i++)
            {
                foreach (string file in Directory.GetFiles(folder))
                {
                    string mail = File.ReadAllText(file);
                    Match password = Regex.Match(mail, "^" + label + ": (\\S+)", RegexOptions.Multiline);
                    if (mail.Contains("User name: " + userName) && password.Success)
                        return password.Groups[1].Value;
                }
                Thread.Sleep(200);
            }
            throw new InvalidOperationException("No mail to " + userName);
        }
    }
}
