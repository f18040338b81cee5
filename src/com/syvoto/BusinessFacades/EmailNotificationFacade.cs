/*
 * Passes notification settings through to WorkflowEmailNotifications, creating a new instance per
 * call. The settings are the available modes, the states, and each user's pairs of state and mode.
 * Saving replaces a user's stored pairs as a whole: the old set is deleted first, then the new
 * list is written unless it is only a placeholder.
 */
using System.Data.Linq;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.BusinessObjects;
using com.syvoto.DTOs;
using com.syvoto.exceptions;
using com.syvoto.BusinessObjects.DatabaseQueries;
using com.syvoto.security.EncryptionAndHashing;
using com.velberel.crux.web.wrokflows;
using com.syvoto.logging;
using com.syvoto.logging.Enums;
using com.syvoto.notifications;
using com.syvoto.security.EncryptionAndHashing.Enums;
using com.syvoto.web.wrokflows.DTOs;

namespace com.syvoto.BusinessFacades
{
    public class EmailNotificationFacade
    {
        public List<NotificationModeInfo> GetNotificationModes()
        {
            var objWorkflowEmailNotifications = new WorkflowEmailNotifications();
            return objWorkflowEmailNotifications.GetNotificationModes().ToList();
        }
        public List<NotificationStateInfo> GetEftNotificationStates()
        {
            var objWorkflowEmailNotifications = new WorkflowEmailNotifications();
            return objWorkflowEmailNotifications.GetNotificationStates().ToList();
        }
        public List<NotificationStateModesInfo> GetNotificationStateModeSetByUserId(string userName)
        {
            var objWorkflowEmailNotifications = new WorkflowEmailNotifications();
            return objWorkflowEmailNotifications.GetNotificationStateModeSetByUserId(userName).ToList();
        }

        public void SaveModeState(List<NotificationStateModesInfo> stateModeSetInfoList)
        {
            var objWorkflowEmailNotifications = new WorkflowEmailNotifications();
            // The user name is read from the first entry alone, and an empty list makes First
            // throw.
            var userName = stateModeSetInfoList.First().UserName;
            var objNotificationStateModeInfoList = objWorkflowEmailNotifications.GetNotificationStateModeSetByUserId(userName).ToList();
            
            objWorkflowEmailNotifications.DeleteNotificationStateModeSet(objNotificationStateModeInfoList);
            // After the old pairs are deleted, a single entry with a zero mode or state ID stops
            // here. That leaves the user with no pairs, for example an entry with mode 0 and state
            // 4. Lists of two or more entries are saved as given.
            if (stateModeSetInfoList.Count == 1)
            {
                if (stateModeSetInfoList[0].NotificationModeId == 0 ||
                    stateModeSetInfoList[0].NotificationStateId == 0)
                {
                    return;
                }
            }
            objWorkflowEmailNotifications.SaveNotificationStateModes(stateModeSetInfoList);
        }
    }
}
