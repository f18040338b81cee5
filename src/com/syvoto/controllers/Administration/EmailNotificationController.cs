/*
 * Backs the email notification preferences screen for the session user. On first load it fills the
 * view with the user's saved state/mode pairs and with the lists of modes and states. On save it
 * builds one record for each state-and-mode combination the view currently holds, hands the
 * records to the facade and then returns to the Administration view. The facade field is recreated
 * at the start of each operation, so no facade instance carries over between requests.
 */
using System.Collections.Generic;
using System.Linq;
using com.syvoto.BusinessFacades;
using com.syvoto.views.Administration;
using com.syvoto.web.wrokflows.DTOs;

namespace com.syvoto.controllers.Administration
{
    public class EmailNotificationController
    {
        private readonly IEmailNotification _view;
        private EmailNotificationFacade _emailNotificationFacade;

        public EmailNotificationController(IEmailNotification view)
        {
            _view = view;
        }

        public void InitView(bool isPostBack)
        {
            if (!isPostBack)
            {
                PopulateNotificationUi();
            }
        }

        private void PopulateNotificationUi()
        {
            _emailNotificationFacade = new EmailNotificationFacade();

            var sessionData = new SessionData();
            // Saved preferences are looked up by user name, not by user ID.
            _view.EftNotificationStateModeSetList = (_emailNotificationFacade.GetNotificationStateModeSetByUserId(sessionData.CurrentUser.UserName));
            _view.EftNotificationModeList = _emailNotificationFacade.GetNotificationModes();
            _view.EftNotificationStateList = _emailNotificationFacade.GetEftNotificationStates();
        }

        public void HandleSaveNotificationModeStates()
        {
            _emailNotificationFacade = new EmailNotificationFacade();

            var sessionData = new SessionData();
            var userName = sessionData.CurrentUser.UserName;

            var nofityModeStates = new List<NotificationStateModesInfo>();

            // If either list is empty there are no combinations, so a single record with zero mode
            // and state IDs is saved for the user instead of an empty list.
            if (_view.EftNotificationStateList.Count == 0 || _view.EftNotificationModeList.Count == 0)
            {
                nofityModeStates.Add(new NotificationStateModesInfo
                                {
                                    UserName = userName,
                                    NotificationModeId = 0,
                                    NotificationStateId = 0
                                });
            }
            else
            {
                // This is a cross product that pairs every state with every mode; for example, 2
                // states and 3 modes give 6 records, each carrying the user name.
                nofityModeStates = _view.EftNotificationStateList
                    .SelectMany(notificationState => _view.EftNotificationModeList, (notificationState, notificationMode) =>
                                          new NotificationStateModesInfo
                                              {
                                                  UserName = userName,
                                                  NotificationModeId = notificationMode.NotificationModeId,
                                                  NotificationStateId = notificationState.NotificationStateId
                                              }).ToList();
            }

            _emailNotificationFacade.SaveModeState(nofityModeStates);

            NavigationController.OpenView("Administration");
       }

        public void HandleCancel()
        {
            NavigationController.OpenView("Administration");
        }
    }
}
