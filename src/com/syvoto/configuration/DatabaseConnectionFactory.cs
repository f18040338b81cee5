using System.Configuration;
using System.Data;
using System.Data.Common;

namespace com.syvoto.configuration
{
    /// <summary>
    /// Opens the data contexts' connections through ADO.NET's provider factories: SQL Server's client
    /// ("System.Data.SqlClient"), unless the appSetting "DatabaseProvider" names another registered
    /// provider (the framework's own SqlClient entry cannot be replaced in system.data).
    /// </summary>
    public static class DatabaseConnectionFactory
    {
        public static IDbConnection CreateConnection(string connectionString)
        {
            string provider = ConfigurationManager.AppSettings["DatabaseProvider"] ?? "System.Data.SqlClient";
            IDbConnection connection = DbProviderFactories.GetFactory(provider).CreateConnection();
            connection.ConnectionString = connectionString;
            return connection;
        }
    }
}
