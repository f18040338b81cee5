/*
 * The page receives the state-mode combinations and exchanges the lists of notification modes and
 * states in both directions.
 */
using System.Collections.Generic;
using com.syvoto.web.wrokflows.DTOs;

namespace com.syvoto.views.Administration
{
    public interface IEmailNotification
    {
        List<NotificationStateModesInfo> EftNotificationStateModeSetList { set; }
        List<NotificationModeInfo> EftNotificationModeList { get; set; }
        List<NotificationStateInfo> EftNotificationStateList { get; set; }
    }
}
