/*
 * Tests the security manager, feature flags and logger in-process against the database and the
 * shipped Crux.config. They then test config merging, access conditions, the master password and
 * config validation in a separate AppDomain. SecurityUsers is a class fixture creating a company
 * and three users; xUnit builds one per test class that asks for it. ConfigurationRunner is
 * created inside a new AppDomain pointed at a temporary site folder. Every runner method starts
 * WebHost there before calling the product, so that domain's cached config comes only from the
 * folder. MergedSite writes the folder, starts the runner, and unloads the domain and deletes the
 * folder on Dispose.
 */
using System;
using System.IO;
using System.Xml.Linq;
using com.syvoto.BusinessFacades;
using com.syvoto.configuration;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.security;
using com.syvoto.security.EncryptionAndHashing;
using Crux.Tests.Support;
using Xunit;

namespace Crux.Tests
{
    /// <summary>
    /// A company of its own with three users (password Password): an Administrator, one with no role and
    /// one with Administrator and SuperAdministrator; written with parameterized SQL through the
    /// registered provider.
    /// </summary>
    public class SecurityUsers
    {
        public const string Password = "Passw0rd";
        public readonly string Company, Admin, Plain, Both;
        public readonly int CompanyID;

        public SecurityUsers()
        {
            // The first 10 hex digits of a GUID keep the company and user names unique across runs
            // and across classes using this fixture.
            string suffix = Guid.NewGuid().ToString("N").Substring(0, 10);
            Company = "Company " + suffix; Admin = "admin." + suffix; Plain = "plain." + suffix; Both = "both." + suffix;
            CompanyID = TestData.NewCompany(Company);
            AddUser(Admin, "Administrator");
            AddUser(Plain);
            // The user with both roles is the only one that satisfies the "and" view in
            // MergedSite's App/Crux.config.
            AddUser(Both, "Administrator", "SuperAdministrator");
        }

        private void AddUser(string name, params string[] roles)
        {
            TestData.NewUser(name, Password, CompanyID, roles);
        }
    }

    /// <summary>The security manager, feature flags and logger over the database and the shipped Crux.config (in-process).</summary>
    public class SecurityTests : IClassFixture<SecurityUsers>
    {
        private readonly SecurityUsers users;
        public SecurityTests(SecurityUsers users) { this.users = users; }

        private static ICruxSecurityManager Manager()
        {
            // Must run before the factory is used in-process.
            WebHost.Begin();
            return CruxSecurityManagerFactory.GetSecurityManager();
        }

        [Fact]
        public void AuthenticatesTheRightPasswordButNotAWrongOneNorTheStoredHash()
        {
            var manager = Manager();
            // Passing the stored hash as the password fails, so the supplied password is hashed
            // before it is compared and never matched as given.
            Assert.False(manager.AuthenticateUser("admin", Hasher.GetHash("admin")));
            // An unknown user name is refused rather than throwing.
            Assert.False(manager.AuthenticateUser("nobody." + Guid.NewGuid(), "admin"));
            // With the company too, the password is hashed as Crux.config says before it is compared.
            Assert.True(manager.AuthenticateUser("admin", "admin", "Crux"));
            Assert.False(manager.AuthenticateUser("admin", Hasher.GetHash("admin"), "Crux"));
        }

        [Fact]
        public void PasswordResetStoresTheHasherHashOfTheNewPassword()
        {
            string password = "New-" + Guid.NewGuid().ToString("N").Substring(0, 8);
            WebHost.Begin();
            // The storage type comes from the config, so the stored value is whatever it
            // prescribes; the assertion expects Hasher's hash.
            new PasswordFacade().ResetPassword(users.Plain, password, CruxConfigurationManager.GetPasswordStorageType(), 3, false);

            // The row is read back with a parameter, @p0 bound to the user name.
            Assert.Equal(Hasher.GetHash(password), TestData.Sql("SELECT \"Password\" FROM dbo.\"Users\" WHERE \"UserName\" = @p0", users.Plain));
            Assert.True(Manager().AuthenticateUser(users.Plain, password));
        }

        [Fact]
        public void SuperAdministratorIsAlsoAdministratorWhileCompanyAdministratorIsNotSuper()
        {
            var manager = Manager();
            var admin = manager.GetUser("admin");
            var companyAdmin = manager.GetUser(users.Admin);
            Assert.True(manager.IsUserSuperAdministrator(admin));
            Assert.True(manager.IsUserAdministrator(admin));
            Assert.False(manager.IsUserSuperAdministrator(companyAdmin));
            Assert.True(manager.IsUserAdministrator(companyAdmin));
            Assert.False(manager.IsUserAdministrator(manager.GetUser(users.Plain)));
        }

        [Fact]
        public void CompanyAdministratorManagesOnlyTheOwnCompanyAndSuperAdministratorAny()
        {
            var manager = Manager();
            var admin = manager.GetUser("admin");
            var companyAdmin = manager.GetUser(users.Admin);
            Assert.True(manager.IsUserSuperAdminOrCompanyAdmin(admin, users.CompanyID));
            Assert.True(manager.IsUserSuperAdminOrCompanyAdmin(companyAdmin, users.CompanyID));
            // admin belongs to Crux, a different company from the fixture's, so the company
            // administrator must be refused there.
            Assert.False(manager.IsUserSuperAdminOrCompanyAdmin(companyAdmin, admin.CompanyID));
            Assert.False(manager.IsUserSuperAdminOrCompanyAdmin(manager.GetUser(users.Plain), users.CompanyID));
        }

        [Fact]
        public void ViewWithConditionOrOpensToAnyOfItsRoles()
        {
            var manager = Manager();
            Assert.True(manager.HasAccessToView("admin", "Crux", "ManageUsers"));
            Assert.True(manager.HasAccessToView(users.Admin, users.Company, "ManageUsers"));
            Assert.False(manager.HasAccessToView(users.Plain, users.Company, "ManageUsers"));
            Assert.False(manager.HasAccessToView(users.Admin, users.Company, "ManageCompanies"));
        }

        [Fact]
        public void ViewWithConditionSingleOpensOnlyToItsRole()
        {
            var manager = Manager();
            Assert.True(manager.HasAccessToView(users.Admin, users.Company, "CompanyDashboard"));
            // The admin, who passes IsUserAdministrator, is still refused CompanyDashboard, so a
            // view's role check does not extend SuperAdministrator to Administrator the way
            // IsUserAdministrator does.
            Assert.False(manager.HasAccessToView("admin", "Crux", "CompanyDashboard"));
        }

        [Fact]
        public void FeatureManagerTellsAConfiguredFeatureFromAnUnknownOne()
        {
            WebHost.Begin();
            var features = FeatureManagerFactory.GetFeatureManager();
            Assert.True(features.IsFeatureSupported("QuickSearch"));
            // A name missing from the config counts as unsupported.
            Assert.False(features.IsFeatureSupported("NoSuchFeature"));
        }

        [Fact]
        public void ApplicationLoggerWritesARow()
        {
            string text = "Test message " + Guid.NewGuid();
            WebHost.Begin();
            ApplicationLogger.LogApplicationMessage(text, ApplicationLogType.Security, "at Test");
            // The log type is stored under its name, and the stack trace text is stored as passed.
            Assert.Equal("Security", TestData.Sql("SELECT \"MessageTypeOrSource\" FROM dbo.\"ApplicationLogMessages\" " +
                "WHERE \"MessageText\" = @p0 AND \"MessageStackTrace\" = 'at Test'", text));
        }
    }

    /// <summary>
    /// Runs the product's code in an AppDomain of its own over a copy of web/Configuration, so its
    /// HttpRuntime.Cache of the config never meets the other tests' (which run in parallel).
    /// </summary>
    public class ConfigurationRunner : MarshalByRefObject
    {
        public string Root;
        /// <summary>
        /// Returning null gives the remoting object no lease, so the proxy held by the test domain
        /// stays usable for as long as the fixture lives.
        /// </summary>
        public override object InitializeLifetimeService() { return null; }

        private ICruxSecurityManager Manager()
        {
            // Root must be set before any runner method is called, since WebHost is started on it
            // each time.
            WebHost.Begin(root: Root);
            return CruxSecurityManagerFactory.GetSecurityManager();
        }

        public bool Authenticate(string user, string password) { return Manager().AuthenticateUser(user, password); }
        public bool HasAccess(string user, string company, string view) { return Manager().HasAccessToView(user, company, view); }
        public bool Feature(string name) { WebHost.Begin(root: Root); return FeatureManagerFactory.GetFeatureManager().IsFeatureSupported(name); }
        public string ViewTitle(string view) { WebHost.Begin(root: Root); return CruxConfigurationManager.GetViewTitle(view); }
        public string ErrorText(string code) { WebHost.Begin(root: Root); return CruxConfigurationManager.GetErrorInformation(code).ShortDescription; }

        public string LoadError()
        {
            WebHost.Begin(root: Root);
            // Returns null when the config loads and the exception message when it is refused, so
            // the text crosses back to the calling domain as a string.
            try { CruxConfigurationManager.LoadConfigFile(); return null; }
            catch (Exception e) { return e.Message; }
        }

        public static ConfigurationRunner Start(string root, out AppDomain domain)
        {
            // The new domain reuses this domain's setup, so it resolves the same test and product
            // assemblies.
            domain = AppDomain.CreateDomain("crux-" + Guid.NewGuid(), null, AppDomain.CurrentDomain.SetupInformation);
            // Creates the runner inside the new domain; the returned value is a proxy whose calls
            // run there.
            var runner = (ConfigurationRunner)domain.CreateInstanceAndUnwrap(typeof(ConfigurationRunner).Assembly.FullName, typeof(ConfigurationRunner).FullName);
            runner.Root = root;
            return runner;
        }
    }

    /// <summary>
    /// A site folder whose Crux.config is the shipped one plus the application folder App (and a master
    /// password of its own); App/Crux.config replaces a view, an error and a feature and adds views and a feature.
    /// </summary>
    public class MergedSite : IDisposable
    {
        public const string MasterPassword = "Master-Of-The-Tests";
        /// <summary>
        /// The trailing slash lets paths be built by appending, as in Root + "App".
        /// </summary>
        public readonly string Root = Path.Combine(Path.GetTempPath(), "crux-config-" + Guid.NewGuid().ToString("N")) + "/";
        public readonly ConfigurationRunner Runner;
        private readonly AppDomain domain;

        public MergedSite()
        {
            XDocument config = CopyConfiguration(Root);
            // AddFirst puts ApplicationFolder at the start of UserInterface, naming the App
            // subfolder whose Crux.config is merged in.
            config.Root.Element("UserInterface").AddFirst(new XElement("ApplicationFolder", new XAttribute("Name", "App")));
            // The master password is written as its Hasher hash; the master password test shows
            // that passing that hash itself is refused.
            config.Root.Element("Security").Element("PasswordStorage").Add(new XElement("MasterPassword", new XAttribute("Value", Hasher.GetHash(MasterPassword))));
            config.Save(Root + "Configuration/Crux.config");
            Directory.CreateDirectory(Root + "App");
            // ManageCompanies, QuickSearch and error 101 also exist in the shipped config and are
            // replaced. AppAndView, AppOpenView and ApplicationOnly are new, with AppOpenView
            // having an empty Roles element.
            File.WriteAllText(Root + "App/Crux.config", @"<CruxConfigurations>
  <UserInterface><Views>
    <View Name=""ManageCompanies"" Title=""Companies of the application"" InternalView=""true"" URL=""/App/Companies.aspx""><Roles Condition=""or""><Role Name=""SuperAdministrator"" /></Roles></View>
    <View Name=""AppAndView"" Title=""Both roles"" InternalView=""true"" URL=""/App/Both.aspx""><Roles Condition=""and""><Role Name=""Administrator"" /><Role Name=""SuperAdministrator"" /></Roles></View>
    <View Name=""AppOpenView"" Title=""Open"" InternalView=""true"" URL=""/App/Open.aspx""><Roles /></View>
  </Views></UserInterface>
  <ApplicationFeatures><Feature Name=""QuickSearch"" Enabled=""false"" /><Feature Name=""ApplicationOnly"" Enabled=""true"" /></ApplicationFeatures>
  <ExceptionsAndErrors><Errors><Error NameOrCode=""101"" ShortDescription=""Application error"" Description=""d"" ProbableCause=""c"" RecommendedAction=""a"" /></Errors></ExceptionsAndErrors>
</CruxConfigurations>");
            // The runner is started only after every file is written, because its domain reads the
            // config from Root.
            Runner = ConfigurationRunner.Start(Root, out domain);
        }

        /// <summary>Copies web.config and Crux.xsd into root and returns the shipped Crux.config to change.</summary>
        public static XDocument CopyConfiguration(string root)
        {
            Directory.CreateDirectory(root + "Configuration");
            // File.Copy throws if the target exists, so root must be a new folder; callers build
            // it from a fresh GUID.
            File.Copy(WebHost.WebRoot + "web.config", root + "web.config");
            File.Copy(WebHost.WebRoot + "Configuration/Crux.xsd", root + "Configuration/Crux.xsd");
            // The shipped Crux.config is loaded but not copied; the caller edits it and saves it
            // into root.
            return XDocument.Load(WebHost.WebRoot + "Configuration/Crux.config");
        }

        public void Dispose()
        {
            // The domain holding the cached config is unloaded first, and then the folder it read
            // is deleted.
            AppDomain.Unload(domain);
            Directory.Delete(Root, true);
        }
    }

    /// <summary>Crux.config merged with an application folder's, the conditions the shipped views lack, the master password, a refused config.</summary>
    public class ConfigurationTests : IClassFixture<MergedSite>, IClassFixture<SecurityUsers>
    {
        private readonly ConfigurationRunner site;
        private readonly SecurityUsers users;
        public ConfigurationTests(MergedSite site, SecurityUsers users) { this.site = site.Runner; this.users = users; }

        [Fact]
        public void ApplicationFolderConfigReplacesAndAddsViewsFeaturesAndErrors()
        {
            Assert.Equal("Companies of the application", site.ViewTitle("ManageCompanies"));
            Assert.Equal("Both roles", site.ViewTitle("AppAndView"));
            // Login, AddUser and error 103 are not in App/Crux.config, so they must keep their
            // shipped values after the merge.
            Assert.Equal("Sign in", site.ViewTitle("Login"));
            Assert.False(site.Feature("QuickSearch"));
            Assert.True(site.Feature("ApplicationOnly"));
            Assert.True(site.Feature("AddUser"));
            Assert.Equal("Application error", site.ErrorText("101"));
            Assert.Equal("Password not accepted", site.ErrorText("103"));
        }

        [Fact]
        public void ViewWithConditionAndOpensOnlyToAUserWithAllItsRoles()
        {
            Assert.True(site.HasAccess(users.Both, users.Company, "AppAndView"));
            // The "and" condition needs every listed role, so Administrator alone is refused.
            Assert.False(site.HasAccess(users.Admin, users.Company, "AppAndView"));
            // The seeded admin is also refused this view.
            Assert.False(site.HasAccess("admin", "Crux", "AppAndView"));
        }

        [Fact]
        public void ViewWithoutConditionOpensToAUserWithoutRoles()
        {
            // A view with an empty Roles element opens even to a user with no role.
            Assert.True(site.HasAccess(users.Plain, users.Company, "AppOpenView"));
        }

        [Fact]
        public void MasterPasswordSignsInAnyExistingUserButNotAnUnknownOne()
        {
            // The master password must work for a company user as well as for the seeded admin.
            Assert.True(site.Authenticate(users.Admin, MergedSite.MasterPassword));
            Assert.True(site.Authenticate("admin", MergedSite.MasterPassword));
            Assert.False(site.Authenticate("nobody." + Guid.NewGuid(), MergedSite.MasterPassword));
            // Passing the stored hash of the master password is refused.
            Assert.False(site.Authenticate(users.Admin, Hasher.GetHash(MergedSite.MasterPassword)));
        }

        [Fact]
        public void ConfigMissingARequiredAttributeIsRefusedAtLoad()
        {
            // A folder and domain of its own keep this broken config away from the shared
            // MergedSite runner.
            string root = Path.Combine(Path.GetTempPath(), "crux-refused-" + Guid.NewGuid().ToString("N")) + "/";
            XDocument config = MergedSite.CopyConfiguration(root);
            // Drops Title from the first View of the shipped config; the load must then fail with
            // a message naming Title.
            config.Root.Element("UserInterface").Element("Views").Element("View").Attribute("Title").Remove();
            config.Save(root + "Configuration/Crux.config");
            AppDomain domain;
            var refused = ConfigurationRunner.Start(root, out domain);
            try
            {
                string error = refused.LoadError();
                Assert.StartsWith("Invalid Configuration.", error);
                Assert.Contains("Title", error);
            }
            finally
            {
                AppDomain.Unload(domain);
                Directory.Delete(root, true);
            }
        }
    }
}
