/*
 * Writes one log entity to the database through a LINQ to SQL context built from the
 * application-log connection string.
 */
using com.syvoto.configuration;

namespace com.syvoto.logging
{
    public class ApplicationLogQueries
    {
        ApplicationLogBusinessObjectsDataContext bc = new ApplicationLogBusinessObjectsDataContext(CruxConfigurationManager.GetCruxApplicationLogDBConnectionString());
        public void AddApplicationLogMessage(ApplicationLogMessage applicationLogMessage)
        {
            bc.ApplicationLogMessages.InsertOnSubmit(applicationLogMessage);
            // Writes the row at once; the database-generated MessageID is synced back onto the
            // entity on insert.
            bc.SubmitChanges();
        }
    }
}
