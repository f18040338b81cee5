/*
 * Reads the application's XML configuration and hands its settings to callers as typed objects.
 * Most getters go through LoadConfigurationDocument. On a cache miss it loads the base
 * Crux.config, merges in the Crux.config of each listed application folder, and validates the
 * result against Crux.xsd. It then caches the document under CruxConfigurationFile with a
 * dependency on every file read. Right after that it builds the view list and caches it under
 * views with the same dependencies, so editing any of those files evicts both. Getters walk fixed
 * element paths, so a missing element or attribute usually surfaces as a NullReferenceException,
 * and a failed Single or Parse surfaces as its own exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Configuration;
using System.Web;
using System.Web.Caching;
using System.Xml.Linq;
using com.syvoto.configuration.DTOs;
using System.Xml.Schema;
using com.syvoto.configuration.Enums;
using System.Runtime.Remoting;
using com.syvoto.configuration.FeatureManager;
using com.syvoto.DTOs.Configuration;
using com.syvoto.security.EncryptionAndHashing.Enums;


namespace com.syvoto.configuration
{
    /// <summary>
    /// Every member is static, and the only state is the two HttpRuntime.Cache entries,
    /// CruxConfigurationFile and views. All requests in the application domain share one merged
    /// document until a watched file changes or seven days pass.
    /// </summary>
    public class CruxConfigurationManager
    {
        /// <summary>
        /// Names the folder under the site root that holds Crux.config and Crux.xsd. It returns
        /// null when the SiteConfigurationDirectory app setting is absent.
        /// </summary>
        public static string GetConfigurationFolderName()
        {
            return ConfigurationManager.AppSettings["SiteConfigurationDirectory"];
        }

        /// <summary>
        /// Builds one ViewInformation per View element of the merged document, in document order.
        /// It never stores its own result: only ValidateAndLoadConfiguration caches this list, so a
        /// call made while the views entry is missing rebuilds it from the cached document each
        /// time.
        /// </summary>
        private static List<ViewInformation> GetViews()
        {
            //return a view information which contains
            //ViewName, ViewURL, Role Information for each..
            List<ViewInformation> views = (List<ViewInformation>)HttpRuntime.Cache.Get("views");
            // A cache hit returns the shared list itself, so a caller that changes an entry
            // changes it for every later request.
            if (views == null)
            {
                views = new List<ViewInformation>();
                XDocument xConfig = LoadConfigurationDocument();
                var xViews = xConfig.Element("CruxConfigurations").Element("UserInterface").Element("Views").Elements("View");
                foreach (var xView in xViews)
                {
                    var viewName = xView.Attribute("Name").Value;
                    ViewInformation viewInformation = new ViewInformation();
                    viewInformation.ViewName = xView.Attribute("Name").Value;
                    viewInformation.ViewTitle = xView.Attribute("Title").Value;
                    // Boolean.Parse accepts true in any letter case and throws FormatException for
                    // anything else, including an empty attribute. A missing InternalView, Name or
                    // Title attribute throws NullReferenceException.
                    viewInformation.IsInternal = Boolean.Parse(xView.Attribute("InternalView").Value);
                    // A view with no URL attribute, or an empty one, counts as a dashboard. An
                    // empty URL then makes GetDashboardName throw, because that method rejects any
                    // URL attribute at all.
                    viewInformation.IsDashboard = IsDashboard(xView);
                    if (viewInformation.IsDashboard)
                    {
                        viewInformation.DashboardName = GetDashboardName(xView);
                        // Every dashboard view shares this one page. Which dashboard it shows
                        // travels separately in DashboardName, which GetNavigationInformation
                        // appends as a query string.
                        viewInformation.ViewUrl = "/Common/DefaultDashboard.aspx";
                    }
                    else
                    {
                        viewInformation.DashboardName = null;
                        viewInformation.ViewUrl = GetViewURL(xView);
                    }
                    // ImageUrl is optional and stays null when absent.
                    viewInformation.ViewImageUrl = xView.Attribute("ImageUrl") == null ? null : xView.Attribute("ImageUrl").Value;
                    if (viewInformation.IsInternal)
                    {
                        // Internal views get the ApplicationPath URL prepended to both addresses
                        // by plain concatenation, with no separator added. For example, a path of
                        // /app and a URL of /Orders.aspx give /app/Orders.aspx. When ImageUrl was
                        // absent, the image address becomes just the application path, since
                        // concatenating null adds nothing.
                        viewInformation.ViewUrl = GetApplicationPath() + viewInformation.ViewUrl;
                        viewInformation.ViewImageUrl = GetApplicationPath() + viewInformation.ViewImageUrl;

                    }
                    if (xView.Attribute("Section") != null)
                    {
                        viewInformation.ViewSection = xView.Attribute("Section").Value;
                    }
                    // Role data is read again from the document by name. GetRoleInformationForView
                    // takes the first View with this name, while GetViewInformation needs the name
                    // to be unique.
                    viewInformation.RoleConfigurationInformation = GetRoleInformationForView(viewName);
                    views.Add(viewInformation);
                }
            }
            return views;
        }

        public static ViewInformation GetViewInformation(string ViewName)
        {
            // SingleOrDefault returns null when no view has this name and throws
            // InvalidOperationException when two do. The name comparison is case-sensitive.
            return GetViews().SingleOrDefault(p => p.ViewName == ViewName);
        }

        private static bool IsDashboard(XElement ViewNode)
        {
            // Only a present, non-empty URL makes the view a plain page. Whitespace counts as
            // non-empty, since only null or empty is tested.
            if (ViewNode.Attribute("URL") != null)
            {
                if (!string.IsNullOrEmpty(ViewNode.Attribute("URL").Value))
                {
                    return false;
                }
            }
            return true;
        }

        private static string GetDashboardName(XElement ViewNode)
        {
            string dashboardName = string.Empty;

            if (ViewNode.Attribute("DashboardName") != null)
            {
                if (!string.IsNullOrEmpty(ViewNode.Attribute("DashboardName").Value))
                {
                    dashboardName = ViewNode.Attribute("DashboardName").Value;
                }
            }

            // This check runs after the name is read, so a view with both DashboardName and URL
            // throws here even if URL is empty. A missing DashboardName attribute is allowed and
            // yields an empty name.
            if (ViewNode.Attribute("URL") != null)
            {
                throw new Exception("A view can not have both dashboard and url.");
            }

            return dashboardName;
        }

        private static string GetViewURL(XElement ViewNode)
        {
            string viewURL = string.Empty;
            if (ViewNode.Attribute("URL") != null)
            {
                if (!string.IsNullOrEmpty(ViewNode.Attribute("URL").Value))
                {
                    viewURL = ViewNode.Attribute("URL").Value;
                }
            }

            // This mirrors the check in GetDashboardName: any DashboardName attribute, even an
            // empty one, on a view with a non-empty URL throws.
            if (ViewNode.Attribute("DashboardName") != null)
            {
                throw new Exception("A view can not have both dashboard and url.");
            }
            return viewURL;
        }

        public static PasswordStorageType GetPasswordStorageType()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            var strPasswordStorageType =
                xConfiguration.Element("CruxConfigurations").Element("Security").Element("PasswordStorage").Element(
                    "Password").Attribute("StorageType").Value.ToLower();

            // The attribute is lowercased before the case-sensitive Enum.Parse, so it matches only
            // a PasswordStorageType member whose name is all lowercase. A name with no such member
            // throws ArgumentException.
            return (PasswordStorageType)Enum.Parse(typeof (PasswordStorageType), strPasswordStorageType);
        }

        public static string GetSavedMasterPassword()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            string masterPassword = "";

            XElement xMasterPasswordNode =
                xConfiguration.Element("CruxConfigurations").Element("Security").Element("PasswordStorage").Element(
                    "MasterPassword");

            // An absent MasterPassword element gives an empty string. An element without a Value
            // attribute throws NullReferenceException.
            if (xMasterPasswordNode != null)
            {
                masterPassword =
                    xConfiguration.Element("CruxConfigurations").Element("Security").Element("PasswordStorage").Element(
                        "MasterPassword").Attribute("Value").Value;
            }
            return masterPassword;
        }

        public static string GetViewTitle(string ViewName)
        {
            // Throws NullReferenceException when the view name is unknown, because
            // GetViewInformation then returns null.
            return GetViewInformation(ViewName).ViewTitle;
        }

        public static string GetApplicationPath()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            // Read from the cached document on every call. GetViews prepends this value to the
            // URLs and image URLs of internal views.
            return xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element(
                "GeneralSettings").Element("ApplicationPath").Attribute("URL").Value;
        }

        public static string GetApplicationThemeName()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            return xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element(
                "GeneralSettings").Element("ApplicationTheme").Attribute("Name").Value;
        }
       

        public static string GetCruxDBConnectionString()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            return xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element(
                "DatabaseSettings").Element("CruxDB").Attribute("ConnectionString").Value;
        }

        public static string GetCruxApplicationLogDBConnectionString()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            return xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element(
                "DatabaseSettings").Element("ApplicationLogDB").Attribute("ConnectionString").Value;
        }

        public static string GetAdditionalDatabaseConnectionString(string DatabaseConnectionName)
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            // Single throws InvalidOperationException when no DatabaseConnection, or more than
            // one, has this Name. The match is case-sensitive.
            return
                xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element("DatabaseSettings").
                    Element("AdditionalDatabaseConnections").Elements("DatabaseConnection").Single(
                        p => p.Attribute("Name").Value == DatabaseConnectionName).Attribute("ConnectionString").Value;
        }

        public static bool SupportCompanyRepresentatives()
        {
            // Delegates to the feature manager returned by FeatureManagerFactory, asking about the
            // feature named CompanyRepresentatives.
            var featureManger = FeatureManagerFactory.GetFeatureManager();
            return featureManger.IsFeatureSupported("CompanyRepresentatives");
        }

        public static bool SupportLocationRepresentatives()
        {
            var featureManger = FeatureManagerFactory.GetFeatureManager();
            return featureManger.IsFeatureSupported("LocationRepresentatives");
        }

        public static string GetClassDetailsForSecurityManager(string SecurityManagerName)
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            // Reads the SecurityProvider named CruxSecurityProvider and returns its Type attribute
            // as text. Single throws when none or several carry that name.
            var xSecurityProvider =
               xConfiguration.Element("CruxConfigurations").Element("Security").Element("Providers").Elements("SecurityProvider").Single(
                   p => p.Attribute("Name").Value == "CruxSecurityProvider");

            return xSecurityProvider.Attribute("Type").Value;
        }

        public static List<GridExtensionButtonInformation> GetExtensionInformation(string GridName)
        {
            XDocument xconfiguration = LoadConfigurationDocument();
            XElement xExtension = xconfiguration.Element("CruxConfigurations")
                                       .Element("UserInterface")
                                       .Element("GridExtensions");
            var gridExtentions = new List<GridExtensionButtonInformation>();

            // GridExtensions is optional; without it the method returns an empty list rather than
            // null.
            if (xExtension != null)
            {
                // Matches on GridName case-sensitively, in document order. Buttons from the base
                // file therefore come before those merged in from application folders. Because the
                // merge appends without a duplicate check, the same button can appear more than
                // once. Each match must carry ActionLink, Tooltip and Image, or reading them
                // throws NullReferenceException.
                var CollextionOfExtentions = xExtension.Elements("GridExtension").Where(p => p.Attribute("GridName").Value == GridName);

                foreach (var extention in CollextionOfExtentions)
                {
                    GridExtensionButtonInformation information = new GridExtensionButtonInformation();
                    information.GridName = extention.Attribute("GridName").Value;
                    information.ActionURL = extention.Attribute("ActionLink").Value;
                    information.Tooltip = extention.Attribute("Tooltip").Value;
                    information.Image = extention.Attribute("Image").Value;
                    gridExtentions.Add(information);
                }
            }

            return gridExtentions;
        }

        public static NavigationInformation GetNavigationInformation(string NavigationItemName)
        {
            NavigationInformation navigationInformation = new NavigationInformation();


            XDocument xConfiguration = LoadConfigurationDocument();
            // Single throws InvalidOperationException when no Navigation, or several, have this
            // Name.
            var xNavigation =
               xConfiguration.Element("CruxConfigurations").Element("UserInterface").Element("Navigations").Elements("Navigation").Single(
                   p => p.Attribute("Name").Value == NavigationItemName);

            navigationInformation.NaviagtionItemName = xNavigation.Attribute("Name").Value;

            navigationInformation.NavigationItemDescription = xNavigation.Attribute("Description").Value;
            var viewName = xNavigation.Attribute("ViewName").Value;
            navigationInformation.ConnectedViewName = viewName;
            // An unknown ViewName makes connectedView null, and the next line then throws
            // NullReferenceException.
            var connectedView = GetViewInformation(viewName);
            navigationInformation.ConnectedViewURL = connectedView.ViewUrl;
            // Dashboard views share one page, so the dashboard name goes into the query string.
            // For example, DashboardName Sales gives
            // /Common/DefaultDashboard.aspx?dashboard=Sales, with the application path in front
            // when the view is internal. The name is appended as written, without URL encoding.
            if (connectedView.IsDashboard)
            {
                navigationInformation.ConnectedViewURL = navigationInformation.ConnectedViewURL + "?dashboard=" +
                                                         connectedView.DashboardName;
            }

            // int.Parse throws FormatException for a non-numeric SortOrder. The value is only
            // stored and is not used to order anything here.
            navigationInformation.NavigationItemSortOrder = int.Parse(xNavigation.Attribute("SortOrder").Value);
            navigationInformation.IsNavigationViewInternal = connectedView.IsInternal;
            // Role data is read again from the XML here rather than copied from connectedView.
            navigationInformation.RoleConfigurationInformation = GetRoleInformationForView(viewName);

            return navigationInformation;
        }

        public static List<NavigationInformation> GetAllNavigationItems()
        {
            List<NavigationInformation> allNavigationItems = new List<NavigationInformation>();

            XDocument xConfiguration = LoadConfigurationDocument();
            var xNavigations = xConfiguration.Element("CruxConfigurations").Element("UserInterface").Element("Navigations").Elements("Navigation");

            // Items come back in document order, not sorted by SortOrder. Each one is rebuilt
            // through GetNavigationInformation by name, so two navigations sharing a name make its
            // Single throw and the whole call fails.
            foreach (var navigationItem in xNavigations.ToList())
            {
                var NavigationItemName = navigationItem.Attribute("Name").Value;
                var navigationInformation = GetNavigationInformation(NavigationItemName);
                allNavigationItems.Add(navigationInformation);
          
            }

            return allNavigationItems;
        }

        public static EmailNotificationActionInformation GetEmailNotificationSettings(string ActionName)
        {
           XDocument xConfiguration = LoadConfigurationDocument();
            //// get the notifications under global notifications directory
            var xNotifications = (xConfiguration.Element("CruxConfigurations").Element("Notifications").Element("EmailNotifications"));
            // The attributes of the EmailNotifications element hold the SMTP settings that every
            // action shares.
            var EmailNotificationInformation = GetEmailNotificationInformation(xNotifications);

          // An unknown ActionName gives null here, and GetEmailNotificationActionInformation then
          // throws NullReferenceException on it. Two actions with the same name throw
          // InvalidOperationException.
          var xEmailNotificationAction = xNotifications.Element("NotificationActions").Elements("Action").SingleOrDefault(p => p.Attribute("Name").Value == ActionName);

          var NotificationActionInfo =  GetEmailNotificationActionInformation(xEmailNotificationAction);
          // The shared SMTP settings are attached to the action result, so one object carries
          // both.
          NotificationActionInfo.EmailNotificationInformation = EmailNotificationInformation;

          return NotificationActionInfo;
        }

        public static ErrorInformation GetErrorInformation(string ErrorNameOrCode)
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            var xException =
               xConfiguration.Element("CruxConfigurations").Element("ExceptionsAndErrors").Element("Errors").Elements("Error").SingleOrDefault(
                   p => p.Attribute("NameOrCode").Value == ErrorNameOrCode);

            // An unknown code leaves xException null, so this construction throws
            // NullReferenceException, and all five attributes must be present. Codes can come from
            // application folders, since MergeDocument replaces a base error that has the same
            // NameOrCode.
            return new ErrorInformation()
                           {
                               ErrorNameOrCode = xException.Attribute("NameOrCode").Value,
                               ErrorDescription = xException.Attribute("Description").Value,
                               ProbableCause = xException.Attribute("ProbableCause").Value,
                               RecommendedAction = xException.Attribute("RecommendedAction").Value,
                               ShortDescription = xException.Attribute("ShortDescription").Value

                           };
        }


        public static object GetProcessor(string processName)
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            //// get the processor settings
            var xprocessorSetting = (xConfiguration.Element("CruxConfigurations").Element("ProcessorSettings"));
           if(xprocessorSetting!=null)
           {
               // The element name is lowercase processor. An absent ProcessorSettings element or
               // an unknown name makes the method return null, while a duplicate name throws
               // InvalidOperationException.
               var processorInfo=xprocessorSetting.Elements("processor").SingleOrDefault(p=>p.Attribute("Name").Value==processName);

               if(processorInfo!=null)
               {
                   //get the path and assembly to be loaded
                   string assemblyName = processorInfo.Attribute("Assembly").Value;
                   string type = processorInfo.Attribute("Type").Value;
                   // The assembly is looked for in the site's bin folder by plain concatenation.
                   // For example, Assembly Reports.dll resolves to the physical application path
                   // followed by bin\Reports.dll. HttpContext.Current must exist, so this works
                   // only during a request.
                   string assemblyPath = HttpContext.Current.Request.PhysicalApplicationPath + @"bin\" + assemblyName;

                   // CreateInstanceFrom loads the assembly from that file and creates the named
                   // type through its parameterless constructor, wrapped in an ObjectHandle;
                   // Unwrap returns the object itself. Type must be the full type name. A bad path
                   // or type name throws rather than returning null.
                   ObjectHandle handle = Activator.CreateInstanceFrom(assemblyPath, type);
                   if (handle != null)
                   {
                       return handle.Unwrap();
                   }
               }
           }
            return null;
        }

        public static string GetApplicationDefaultView()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            var xDefaultView =
               xConfiguration.Element("CruxConfigurations").Element("UserInterface").Element("DefaultView").Attribute("ViewName");

            // Returns only the view name; pass it to GetViewInformation for the URL. A missing
            // DefaultView element or ViewName attribute throws NullReferenceException.
            return xDefaultView.Value;
        }

        public static List<ViewInformation> GetAllInternalView(string sectionName)
        {
            var allInternalViews = new List<ViewInformation>();
            XDocument xConfiguration = LoadConfigurationDocument();
            //// get all internal views of the section
            var xViews =
                xConfiguration.Element("CruxConfigurations")
                              .Element("UserInterface")
                              .Element("Views")
                              .Elements("View")
                              .Where(v => v.Attribute("Section") != null)
                              .Where(v => v.Attribute("Section").Value == sectionName && v.Attribute("InternalView").Value == "true");
            // The filter compares InternalView with the exact text true, so a value of True, which
            // GetViews accepts through Boolean.Parse, is left out here. Views without a Section
            // attribute are skipped before that comparison. Each match is then looked up in the
            // cached view list.
            foreach (var xView in xViews)
            {
               var viewInformation= GetViewInformation(xView.Attribute("Name").Value);
                allInternalViews.Add(viewInformation);

            }

            return allInternalViews;
        }


        public static DashboardInformation GetDashboard(string dashboardName)
        {
            // The result is never null. With no Dashboards element or no matching dashboard, an
            // empty DashboardInformation comes back, so callers must check its contents.
            DashboardInformation dashboardInformation = new DashboardInformation();
            XElement xDashboard = null;
            XDocument xConfiguration = LoadConfigurationDocument();
            var xDashboards =
               xConfiguration.Element("CruxConfigurations").Element("UserInterface").Element("Dashboards");

            if (xDashboards != null)
            {
                xDashboard = xDashboards.Elements("Dashboard").SingleOrDefault(p => p.Attribute("Name").Value == dashboardName);
            }
            
            if (xDashboard != null)
            {
                // Title is filled from the Name attribute, the same value matched above.
                dashboardInformation.Title = xDashboard.Attribute("Name").Value;
                dashboardInformation.DasboardItems = GetAllDashboardItems(xDashboard);
            }

            return dashboardInformation;
        }

        #region Custom Application Settings
        public static List<ApplicationCustomSetting> GetApplicationCustomSettings()
        {
            XDocument xConfiguration = LoadConfigurationDocument();
            // CustomSettings must exist, and every Add element needs both Key and Value
            // attributes, or NullReferenceException is thrown. ToList yields a list, possibly
            // empty, which is what the method returns.
            var settings =
                (from a in xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element("CustomSettings").Elements("Add")
                 select new ApplicationCustomSetting
                            {
                                Key=a.Attribute("Key").Value,
                                Value=a.Attribute("Value").Value
                            }).ToList();

            if(settings!=null)
            {
                return settings;
            }

            return null;

        }

        public static ApplicationCustomSetting GetApplicationCustomSetting(string key)
        {
            var settings = GetApplicationCustomSettings();
            if (settings == null) return null;
            if (settings.Count > 0)
            {
                // Keys compare case-sensitively. An absent key gives null, and a key that appears
                // twice throws InvalidOperationException. The settings list is rebuilt from the
                // document on each call.
                return settings.Where(s => s.Key == key).SingleOrDefault();
            }

            return null;

        }


        #endregion


        #region Private Methods

        private static List<DashboardItemInformation> GetAllDashboardItems(XElement xDashboard)
        {
            var dashboardItems = new List<DashboardItemInformation>();
            //// the views under the dashboard view
            var xDashboardItems = xDashboard.Element("DashboardItems").Elements("DashboardItem");
            // The dashboard needs a DashboardItems child, and each item needs Name and View
            // attributes. An item whose View names no known view gets a null View rather than an
            // error.
            foreach (var chartView in xDashboardItems)
            {
                dashboardItems.Add(new DashboardItemInformation
                                 {
                                     Title = chartView.Attribute("Name").Value,
                                     View = GetViewInformation(chartView.Attribute("View").Value)
                                 });
            }
            return dashboardItems;

        }

        private static void CacheViews(string name, string[] filenames, List<ViewInformation> views)
        {
            // The entry is evicted when any listed file changes or after seven days, whichever
            // comes first; TimeSpan.Zero means no sliding expiration. Cache.Add leaves an existing
            // entry under the same key in place rather than replacing it.
            HttpRuntime.Cache.Add(name, views, new CacheDependency(filenames), DateTime.Now.AddDays(7), TimeSpan.Zero,
                                  System.Web.Caching.CacheItemPriority.High, null);
        }
        private static string GetApplicationConfigurationFileName(string applicationfolder)
        {
            // Maps a folder name to its Crux.config under the site root. For example, folder Sales
            // gives the physical path of ~/Sales/Crux.config. This needs HttpContext.Current.
            return HttpContext.Current.Server.MapPath("~/" + applicationfolder + "/Crux.config");
        }
        private static void CacheConfigurationDocument(string name, string[] filenames, XDocument xDocument)
        {
            // Uses the same expiry and file dependencies as CacheViews, so the document and the
            // view list are evicted together when a watched file changes.
            HttpRuntime.Cache.Add(name, xDocument, new CacheDependency(filenames), DateTime.Now.AddDays(7), TimeSpan.Zero,
                                  System.Web.Caching.CacheItemPriority.High, null);
        }
        private static XDocument GetAppConfigurationDocument(string appFolderName)
        {
            string configurationFileLocation = GetApplicationConfigurationFileName(appFolderName);
            // Application files are loaded without a schema check of their own; they are validated
            // only as part of the merged document.
            return XDocument.Load(configurationFileLocation);
        }

        private static XDocument MergeDocument(XDocument cruxConfigDoc, XDocument appConfigDoc)
        {
            // Changes cruxConfigDoc in place and returns that same instance. Wherever the
            // application file has content, the base needs the matching container: Views,
            // Navigations and Dashboards under UserInterface, Errors under ExceptionsAndErrors,
            // and ApplicationFeatures. Otherwise the lookups below throw NullReferenceException.
            var cruxUserInterface = cruxConfigDoc.Element("CruxConfigurations").Element("UserInterface");
            var cruxErrors = cruxConfigDoc.Element("CruxConfigurations").Element("ExceptionsAndErrors");
            var cruxApplicationFeatures = cruxConfigDoc.Element("CruxConfigurations").Element("ApplicationFeatures");
            // An application file whose root is not CruxConfigurations contributes nothing.
            if (appConfigDoc.Element("CruxConfigurations") != null)
            {
                var xAppUserInterface = appConfigDoc.Element("CruxConfigurations").Element("UserInterface");
                var xAppErrors = appConfigDoc.Element("CruxConfigurations").Element("ExceptionsAndErrors");
                var xAppApplicationFeatures = appConfigDoc.Element("CruxConfigurations").Element("ApplicationFeatures");

                ////error merge
                if (xAppErrors != null)
                {
                    if (xAppErrors.Element("Errors") != null)
                    {
                        var xErrors = xAppErrors.Element("Errors").Elements("Error");
                        foreach (var error in xErrors)
                        {
                            // An application Error replaces the first base Error with the same
                            // NameOrCode. The replacement is appended at the end, so replaced
                            // entries move to the bottom of the list.
                            var existingError = cruxErrors.Element("Errors").Elements("Error").Where(
                                    v => v.Attribute("NameOrCode").Value == error.Attribute("NameOrCode").Value);

                            if (existingError.Count() > 0)
                            {
                                existingError.FirstOrDefault().Remove();
                            }

                            // Add copies an element that already has a parent, so the application
                            // document stays intact and the loop over its errors is not disturbed.
                            cruxErrors.Element("Errors").Add(error);
                        }
                    }
                }

                ////view merge
                if (xAppUserInterface != null)
                {
                    if (xAppUserInterface.Element("Views") != null)
                    {
                        var xViews = xAppUserInterface.Element("Views").Elements("View");
                        foreach (var view in xViews)
                        {
                            // Views follow the same replace-by-Name rule, and so do navigations
                            // and features below. A later application folder therefore overrides
                            // an earlier one for the same name.
                            var existingView = cruxUserInterface.Element("Views").Elements("View").Where(
                                    v => v.Attribute("Name").Value == view.Attribute("Name").Value);

                            if (existingView.Count() > 0)
                            {
                                existingView.FirstOrDefault().Remove();
                            }

                            cruxUserInterface.Element("Views").Add(view);


                        }
                    }

                    ////navigation merge
                    if (xAppUserInterface.Element("Navigations") != null)
                    {
                        var xNavigations = xAppUserInterface.Element("Navigations").Elements("Navigation");
                        foreach (var nav in xNavigations)
                        {
                            var existingNavigation = cruxUserInterface.Element("Navigations").Elements("Navigation").Where(
                                    v => v.Attribute("Name").Value == nav.Attribute("Name").Value);

                            if (existingNavigation.Count() > 0)
                            {
                                existingNavigation.FirstOrDefault().Remove();
                            }

                            cruxUserInterface.Element("Navigations").Add(nav);
                        }
                    }

                    ////grid extension merge
                    if (xAppUserInterface.Element("GridExtensions") != null)
                    {
                        // Grid extensions are the only section created when the base lacks it.
                        // Buttons are appended with no duplicate check.
                        if (cruxUserInterface.Element("GridExtensions") == null)
                        {
                            cruxUserInterface.Add(new XElement("GridExtensions"));
                        }
                        var xGridExtensions = xAppUserInterface.Element("GridExtensions").Elements("GridExtension");
                        foreach (var ext in xGridExtensions)
                        {
                            
                            cruxUserInterface.Element("GridExtensions").Add(ext);
                        }
                    }

                    ////dashboard merge
                    if (xAppUserInterface.Element("Dashboards") != null)
                    {

                        var appDashboards = xAppUserInterface.Element("Dashboards").Elements("Dashboard");
                        foreach (var dashboard in appDashboards)
                        {
                            var existingDashboard =
                                cruxUserInterface.Element("Dashboards").Elements("Dashboard").Where(
                                    v => v.Attribute("Name").Value == dashboard.Attribute("Name").Value);

                            // A dashboard already present keeps its items and gains the
                            // application's items at the end. For example, base items A and B plus
                            // application item C give A, B, C. Only new dashboards are added
                            // whole. Both sides need a DashboardItems element.
                            if (existingDashboard.Count() > 0)
                            {
                                ////append only the dashboard items..
                                var DashboardItemsDevConfig = existingDashboard.FirstOrDefault();

                                foreach (var dashboardItem in dashboard.Element("DashboardItems").Elements("DashboardItem"))
                                {
                                    DashboardItemsDevConfig.Element("DashboardItems").Add(dashboardItem);
                                }

                            }
                            else
                            {
                                cruxUserInterface.Element("Dashboards").Add(dashboard);

                            }
                        }
                    }

                    ////feature merge
                    if (xAppApplicationFeatures != null)
                    {
                        // Feature merging runs only when the application file also has a
                        // UserInterface element, since this block sits inside that check.
                        var appFeatures = xAppApplicationFeatures.Elements("Feature");
                        foreach (var feature in appFeatures)
                        {
                            var existingFeature =
                                cruxApplicationFeatures.Elements("Feature").Where(
                                    v => v.Attribute("Name").Value == feature.Attribute("Name").Value);

                            if (existingFeature.Count() > 0)
                            {
                                existingFeature.FirstOrDefault().Remove();
                            }

                            cruxApplicationFeatures.Add(feature);


                        }
                    }
                }
            }
            return cruxConfigDoc;
        }


        private static RoleConfigurationInformation GetRoleInformationForView(string ViewName)
        {
            XDocument xConfiguration = LoadConfigurationDocument();

            // First throws InvalidOperationException when no View has this name. Every view needs
            // a Roles element, or the lines below throw NullReferenceException.
            var xView =
                xConfiguration.Element("CruxConfigurations").Element("UserInterface").Element("Views").Elements("View").First(
                    p => p.Attribute("Name").Value == ViewName);
            var condition = "";

            if (xView.Element("Roles").Attribute("Condition") != null)
            {
                condition = xView.Element("Roles").Attribute("Condition").Value.ToLower();
            }

            // The condition text maps as follows: * becomes all, single becomes single, and a
            // missing or blank Condition becomes none. Any other text goes to Enum.Parse already
            // lowercased, so All parses as all, while a name with no Conditions member throws
            // ArgumentException.
            if (condition.Trim() == "*")
            {
                condition = Conditions.all.ToString();
            }
            else if (condition.Trim().ToLower() == "single")
            {
                condition = Conditions.single.ToString();
            }
            else if (string.IsNullOrEmpty(condition.Trim()))
            {
                condition = Conditions.none.ToString();
            }

            var roleConfigurationInformation = new RoleConfigurationInformation();
            roleConfigurationInformation.RoleCondition = (Conditions)Enum.Parse(typeof(Conditions), condition);

            var roles = xView.Element("Roles").Elements("Role");
            foreach (var individualRole in roles)
            {
                // Role names are collected in document order, and each Role needs a Name
                // attribute.
                roleConfigurationInformation.RoleNames.Add(individualRole.Attribute("Name").Value);
            }
            return roleConfigurationInformation;
        }

        private static EmailNotificationInformation GetEmailNotificationInformation(XElement EmailNotificiationNode)
        {
            EmailNotificationInformation emailNotificationInformation = new EmailNotificationInformation();
            // Notify, UseSSL and SendInHtml go through Boolean.Parse and Port goes through
            // int.Parse, so each throws FormatException on malformed text. Every attribute read
            // here must be present.
            emailNotificationInformation.Notify = Boolean.Parse(EmailNotificiationNode.Attribute("Notify").Value);
            emailNotificationInformation.UseSSL = Boolean.Parse(EmailNotificiationNode.Attribute("UseSSL").Value);
            emailNotificationInformation.UserName = EmailNotificiationNode.Attribute("UserName").Value;
            emailNotificationInformation.EmailPassword = EmailNotificiationNode.Attribute("Password").Value;
            emailNotificationInformation.Port = int.Parse(EmailNotificiationNode.Attribute("Port").Value);
            emailNotificationInformation.SmtpServer = EmailNotificiationNode.Attribute("SmtpServer").Value;
            emailNotificationInformation.FromAddress = EmailNotificiationNode.Attribute("FromAddress").Value;
            emailNotificationInformation.SendInHtml = Boolean.Parse(EmailNotificiationNode.Attribute("SendInHtml").Value);
            emailNotificationInformation.TemplateFolder = EmailNotificiationNode.Attribute("TemplateFolder").Value;

            return emailNotificationInformation;
        }

        private static EmailNotificationActionInformation GetEmailNotificationActionInformation(XElement EmailNotificationActionNode)
        {
            EmailNotificationActionInformation emailNotificationActionInformation = new EmailNotificationActionInformation();
            // This Notify belongs to the action and is separate from the global Notify on
            // EmailNotifications. Both flags are returned, and the code here does not combine
            // them.
            emailNotificationActionInformation.ActionName = EmailNotificationActionNode.Attribute("Name").Value;
            emailNotificationActionInformation.Notify = Boolean.Parse(EmailNotificationActionNode.Attribute("Notify").Value);
            emailNotificationActionInformation.NotificationTemplateFile = EmailNotificationActionNode.Attribute("NotificationTemplateFile").Value;
            emailNotificationActionInformation.MailSubject = EmailNotificationActionNode.Attribute("MailSubject").Value;

            return emailNotificationActionInformation;
        }
         #endregion


         public static XDocument LoadConfigFile()
         {
            // Returns the cached merged document itself, so any change a caller makes to it shows
            // up in every later read until the entry is evicted.
            return LoadConfigurationDocument();
         }
         #region FeatureManager
         /// <summary>
         /// Gets the class details for feature manager.
         /// </summary>
         /// <param name="featureProvider">Name of the feature provider.</param>
         /// <returns></returns>
         internal static string GetClassDetailsForFeatureManager(string featureProvider)
         {
             // Reads the FeatureProvider named CruxFeatureProvider and returns its Type attribute.
             // Single throws when none or several have that name.
             XDocument xConfiguration = LoadConfigurationDocument();
             var xFeatureProvider =
                xConfiguration.Element("CruxConfigurations").Element("FeatureManager").Elements("FeatureProvider").Single(
                    p => p.Attribute("Name").Value == "CruxFeatureProvider");

             return xFeatureProvider.Attribute("Type").Value;
         }

         #endregion

         #region WorkflowManager
         /// <summary>
         /// Gets the workflow folder name.
         /// </summary>
         /// <returns></returns>
         public static  string GetWorkflowFolderName()
         {
             XDocument xConfiguration = LoadConfigurationDocument();
             // Needs ApplicationSettings, WorkflowSettings and a WorkflowFolder element with a
             // Name attribute. The folder name is returned as written, without mapping it to a
             // physical path.
             var xworkFlow =
                xConfiguration.Element("CruxConfigurations").Element("ApplicationSettings").Element("WorkflowSettings").Element("WorkflowFolder");

             return xworkFlow.Attribute("Name").Value;
         }
         #endregion

         #region Password Manager
         internal static string GetClassDetailsForPasswordManager(string passwordProvider)
         {
             XDocument xConfiguration = LoadConfigurationDocument();
             // Matches PasswordProvider by the given name, case-sensitively, and returns its Type
             // attribute as text. Single throws when none or several match.
             var xPasswordProvider =
                xConfiguration.Element("CruxConfigurations").Element("PasswordManager").Elements("PasswordProvider").Single(
                    p => p.Attribute("Name").Value == passwordProvider);

             return xPasswordProvider.Attribute("Type").Value;
         }

         public static  string GetErrorMessageForPasswordManager(string passwordProvider)
         {
             XDocument xConfiguration = LoadConfigurationDocument();
             // Uses the same lookup as GetClassDetailsForPasswordManager but returns the
             // provider's ErrorMessage attribute.
             var xPasswordProvider =
                xConfiguration.Element("CruxConfigurations").Element("PasswordManager").Elements("PasswordProvider").Single(
                    p => p.Attribute("Name").Value == passwordProvider);

             return xPasswordProvider.Attribute("ErrorMessage").Value;
         }
         #endregion
         #region Misc Methods
         private static XDocument ValidateAndLoadConfiguration()
         {
             // A cache hit returns at once, with no merge or validation. Everything below runs
             // only on a miss: on first use, after a watched file changes, or after the seven-day
             // expiry. Requests that miss at the same time each build a document, and Cache.Add
             // keeps whichever was stored first.
             XDocument xdoc = (XDocument)HttpRuntime.Cache.Get("CruxConfigurationFile");
             List<string> filenames = new List<string>();

             if (xdoc == null)
             {

                 XmlSchemaSet schemas = new XmlSchemaSet();
                 // Both files come from the folder named by the SiteConfigurationDirectory app
                 // setting. For example, a setting of Config maps ~/Config/Crux.config and
                 // ~/Config/Crux.xsd to physical paths.
                 string filename = HttpContext.Current.Server.MapPath("~/" + GetConfigurationFolderName() + "/Crux.config");
                 string schemaFile = HttpContext.Current.Server.MapPath("~/" + GetConfigurationFolderName() + "/Crux.xsd");
                 schemas.Add(string.Empty, schemaFile);

                 xdoc = XDocument.Load(filename);
                 // Every file read is recorded, so the cache entries below depend on all of them.
                 filenames.Add(filename);

                 //get the additional configuration file

                 var xApplicationFolders = xdoc.Element("CruxConfigurations").Element("UserInterface").Elements("ApplicationFolder");


                 // Only the base file's ApplicationFolder elements are read. Each folder's
                 // Crux.config is merged in listing order, so later folders win on name clashes.
                 foreach (var xApp in xApplicationFolders)
                 {
                     var appConfig = GetApplicationConfigurationFileName(xApp.Attribute("Name").Value);
                     filenames.Add(appConfig);

                     var appDoc = GetAppConfigurationDocument(xApp.Attribute("Name").Value);

                     xdoc = MergeDocument(xdoc, appDoc);
                 }

                 ////validate the full merged document against the XSD schema..
                 bool errors = false;
                 // Every validation message is appended to this text, each after a space.
                 string exceptionMessage="Invalid Configuration.";
                 // The handler collects every problem instead of stopping at the first, so the
                 // thrown exception lists them all. Without a handler, Validate would throw on the
                 // first error. Severity is not checked, so warnings also count as failures.
                 xdoc.Validate(schemas, (o, e) =>
                 {
                     exceptionMessage=exceptionMessage +" " +e.Exception.Message;
                     errors = true; 
                     return;
                 });

                 if (errors)
                 {
                     // Nothing is cached when validation fails, so the next call loads, merges and
                     // validates all files again.
                     throw new Exception(exceptionMessage);
                 }


                 //cache it..
                 CacheConfigurationDocument("CruxConfigurationFile", filenames.ToArray(), xdoc);



                 //Cache views..
                 List<ViewInformation> views = GetViews();
                 // GetViews runs only after the document is cached. It calls
                 // LoadConfigurationDocument itself, and without a cached document that call would
                 // come back here and recurse without end. The list is cached under views with the
                 // same file dependencies.
                 CacheViews("views", filenames.ToArray(), views);
             }
             return xdoc;
         }

         private static XDocument LoadConfigurationDocument()
         {
             // The single route to the document. Most getters call it, some several times per
             // call, and rely on the cache to keep that cheap.
             return ValidateAndLoadConfiguration();
         }
         

         #endregion
    }
}
