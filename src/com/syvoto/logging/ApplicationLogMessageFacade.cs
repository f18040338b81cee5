/*
 * Turns a log DTO into the mapped ApplicationLogMessage entity and passes it to
 * ApplicationLogQueries, which inserts it as one row.
 */
using com.syvoto.DTOs;

namespace com.syvoto.logging
{
    public class ApplicationLogMessageFacade
    {
        public void AddApplicationLogMessage(ApplicationLogMessageInformation applicationLogMessage)
        {
            ApplicationLogQueries applicationLogQueries = new ApplicationLogQueries();

            ApplicationLogMessage applicationLogsDALMessage = new ApplicationLogMessage();
            // The entity returned by the converter, not necessarily the one created above, is the
            // one that gets inserted.
            applicationLogsDALMessage = ApplicationLogClassConverter.CopyApplicationLogMessageInformationToApplicationLogMessage(applicationLogMessage, applicationLogsDALMessage);
            applicationLogQueries.AddApplicationLogMessage(applicationLogsDALMessage);
        }
    }
}
