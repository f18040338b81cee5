/*
 * Converts notification entities into their info and information counterparts, and state-mode info
 * back into entities, through static methods that share no state. Each method builds a new object
 * by copying matching properties. The mode copy also turns the interval into display text, and the
 * list copy appends to a list the caller supplies.
 */
using System.Collections.Generic;
using System.Linq;
using com.syvoto.web.wrokflows;
using com.syvoto.web.wrokflows.DTOs;

namespace com.velberel.crux.web.wrokflows
{
    public class NotificationClassConverter
    {
        public static NotificationModeInfo CopyNotificationModeToNotificationModeInfo(NotificationMode notificationMode)
        {
            // A null interval shows as "Real Time". Otherwise its ticks become a DateTime counted
            // from the start of year one, so only the time of day prints in the current culture's
            // short format. For example, 1 hour 30 minutes gives 1:30 AM under en-US, and any
            // whole days are not shown.
            return new NotificationModeInfo { NotificationModeId = notificationMode.NotificationModeId, ModeName=notificationMode.ModeName,
            NotificationInterval=notificationMode.NotificationInterval==null?"Real Time":new System.DateTime(notificationMode.NotificationInterval.Value.Ticks).ToShortTimeString()
            };
        }

        public static NotificationStateInfo CopyNotificationStateToNotificationStateInfo(NotificationState notificationState)
        {
            return new NotificationStateInfo { NotificationStateId = notificationState.NotificationStateId, StateName = notificationState.StateName, WorkflowName = notificationState.WorkflowName };
        }

        public static NotificationStateModesInfo CopyStateModeSetToStateModeSetInfo(NotificationStateMode stateModeSet)
        {
            return new NotificationStateModesInfo { 
                NotificationStateModeId = stateModeSet.NotificationStateModeId, 
                UserName = stateModeSet.UserName, 
                NotificationModeId = stateModeSet.NotificationModeId, 
                NotificationStateId = stateModeSet.NotificationStateId 
            };
        }

        public static List<NotificationStateMode> CopyNotificationStateModeSetInfoListToNotificationStateModeSet(List<NotificationStateModesInfo> selectedStateModeSetInfoList, List<NotificationStateMode> dbSelectedStateModeSetList)
        {
            // Adds one new entity per info item to the caller's list and returns that same list.
            // NotificationStateModeId is not copied, and null arguments throw.
            dbSelectedStateModeSetList.AddRange(selectedStateModeSetInfoList.Select(s=> new NotificationStateMode { NotificationModeId=s.NotificationModeId, NotificationStateId=s.NotificationStateId, UserName=s.UserName }));
            return dbSelectedStateModeSetList;
        }

        public static NotificationInstanceInformation CopyNotificationInstanceToInformation(NotificationInstance notificationinstance)
        {
            // NotificationSent always starts as false here.
            return new NotificationInstanceInformation
                       {
                           UserNotificationID = notificationinstance.UserNotificationID,
                           UserName = notificationinstance.UserName,
                           WorkflowInstanceID = notificationinstance.WorkflowInstanceId,
                           WorkflowName = notificationinstance.WorkflowName,
                           StateName = notificationinstance.StateName,
                           NotificationSubject = "Test Coded",
                           NotificationBody = "more testing",
                           NotificationSent = false
                       };
        }
    }
}
