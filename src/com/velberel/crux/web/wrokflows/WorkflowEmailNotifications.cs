/*
 * Keeps each user's notification choices as rows that pair a notification state with a
 * notification mode, and turns those rows into queued notification instances when a workflow
 * instance reaches a state. SaveNotificationStateModesOnUserRoles builds a user's default set from
 * workflow configuration. It reads each workflow named in the states table, keeps the states whose
 * routing rule allows the user, and pairs each with the "Real Time" mode. It then hands the list
 * to SaveNotificationStateModes, which replaces the user's rows. AppendWorkflowNotifications later
 * reads the rows for one workflow and state and inserts one unsent instance per row. Every method
 * works through the same data context field, so queued deletes and inserts go out at its next
 * SubmitChanges.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.web.wrokflows;
using com.syvoto.web.wrokflows.DTOs;
using com.syvoto.configuration;
using com.syvoto.notifications;
namespace com.velberel.crux.web.wrokflows
{
    public class WorkflowEmailNotifications
    {
        #region Private Members

        /// <summary>
        /// Created once per instance and reused by every method. A change queued but not submitted,
        /// such as a delete left behind when a save throws, stays pending and goes out with the
        /// next SubmitChanges on the same instance.
        /// </summary>
        private readonly BusinessObjectsDataContext _bc = new BusinessObjectsDataContext(CruxConfigurationManager.GetCruxDBConnectionString());
        #endregion Private Members

        #region Public Methods

        public IEnumerable<NotificationModeInfo> GetNotificationModes()
        {
            // The projection is part of a deferred query, so the table is read again each time the
            // caller enumerates the result.
            return _bc.NotificationModes.Select(notificationMode => NotificationClassConverter.CopyNotificationModeToNotificationModeInfo(notificationMode));
        }

        public IEnumerable<NotificationStateInfo> GetNotificationStates()
        {
            return _bc.NotificationStates.Select(notificationState => NotificationClassConverter.CopyNotificationStateToNotificationStateInfo(notificationState));
        }

        /// <summary>
        /// Rows are matched by user name, not by any numeric id.
        /// </summary>
        public IEnumerable<NotificationStateModesInfo> GetNotificationStateModeSetByUserId(string userName)
        {
            return _bc.NotificationStateModes.Where(notificationStateModeSet => notificationStateModeSet.UserName.Equals(userName)).Select(notificationStateModeSet => NotificationClassConverter.CopyStateModeSetToStateModeSetInfo(notificationStateModeSet));
        }

        public void SaveNotificationStateModes(List<NotificationStateModesInfo> lstNotificationStateModesInfo)
        {
            // Any failure is rethrown as WorkflowNotificationException carrying only the message.
            // This includes an empty list, where First() throws.
            try
            {
                //All Item in list we have same username so first we fetch from list then get old list of items
                var userName = lstNotificationStateModesInfo.First().UserName;
                // This is a deferred query, so it is enumerated by DeleteAllOnSubmit and picks up
                // the rows present at that moment.
                var lstNotificationStateModesBusinessObject = GetNotificationStateModeSetBusinessObjectByUserId(userName);
                // The old rows are deleted in the same submit that inserts the new rows, so a set
                // that fails to save leaves the old one. A new set always replaces the user's set
                // rather than merging with it.
                _bc.NotificationStateModes.DeleteAllOnSubmit(lstNotificationStateModesBusinessObject);

                // A single entry whose mode or state id is zero means the user's choices should
                // only be cleared: the deletes are submitted alone, which leaves the user with no
                // rows.
                if ((lstNotificationStateModesInfo.Count == 1) && (lstNotificationStateModesInfo.First().NotificationModeId == 0 || lstNotificationStateModesInfo.First().NotificationStateId == 0))
                {
                    _bc.SubmitChanges();
                    return; /// Save the NotificationStateModes for the User Logged out
                }

                // Inserts are only queued here, and the following SubmitChanges sends them
                // together with the deletes queued above.
                InsertSelectedModeState(lstNotificationStateModesInfo);
                _bc.SubmitChanges();
            }
            catch (Exception ex)
            {
                // Only the message text is kept, so the original exception type and stack trace
                // are not carried into the new exception.
                throw new WorkflowNotificationException(ex.Message);
            }
        }

        


        /// <summary>
        /// Example: the states table holds workflow "A" with states "Draft" and "Review", and the
        /// routing rules allow the user only at "Review". One row is then saved with the Real Time
        /// mode and Review's state id, and it replaces the user's earlier rows.
        /// </summary>
        public void SaveNotificationStateModesOnUserRoles(String userName, List<string> roles) 
        {
            // Each later enumeration of this query reads the table again, including once per
            // workflow in the loop below.
            IEnumerable<NotificationStateInfo> notificationStates = GetNotificationStates();
            if (notificationStates == null)
            {
                throw new WorkflowNotificationException("No Workflow States Found in NotificationState Table.");
            }
     
            // Distinct makes each workflow's configuration parse once, however many states it has.
            List<string> workFlowNames = notificationStates.Select( ws => ws.WorkflowName).Distinct().ToList();

            List<WorkflowStatesInfo> StatesForTheUser = new List<WorkflowStatesInfo>();

            foreach (string workflowName in workFlowNames)
            {
                Workflow workflowinfo = ConfigParser.GetWorkflowConfiguration(workflowName);
                StatesForTheUser.Add(GetWorkflowStatesForTheUserRoles(userName, roles, workflowinfo));
            }

            // The mode is matched by its exact interval text, and the first match is used if
            // several rows carry it.
            var mode = GetNotificationModes().Where(md => md.NotificationInterval.Equals("Real Time")).FirstOrDefault();
            if (mode == null)
            {
                throw new WorkflowNotificationException("Real Time NotificationInterval Value Not Found in NotificationMode Table. One NotificationInterval Value Should be NULL For Real Time Notification.");
            }
            long defaultModeId = mode.NotificationModeId;
            

            List<NotificationStateModesInfo> NotificationStateModesInfoList = new List<NotificationStateModesInfo>();
            foreach (WorkflowStatesInfo statesInfoForTheUser in StatesForTheUser)
            {
                // Matching on both workflow name and state name keeps a state name used by two
                // workflows from picking up the other workflow's id.
                List<long> stateIds = notificationStates.Where(st => statesInfoForTheUser.WorkflowName.Equals(st.WorkflowName) && statesInfoForTheUser.States.Contains(st.StateName)).Select(st => st.NotificationStateId).ToList();
               
                foreach (var stateId in stateIds)
                {
                    NotificationStateModesInfoList.Add(new NotificationStateModesInfo { NotificationModeId = defaultModeId, NotificationStateId = stateId, UserName = userName });
                }
            }

            // An empty list is not passed on, because First() would throw inside the save. A user
            // allowed no states therefore keeps any rows they already had.
            if (NotificationStateModesInfoList.Count != 0)
            {
                this.SaveNotificationStateModes(NotificationStateModesInfoList);
            }

        }


        /// <summary>
        /// Deletes every row for the user and submits at once, with no check on how many rows
        /// matched.
        /// </summary>
        public void DeleteNotificationStateModesByUserName(string userName)
        {
            IQueryable<NotificationStateMode> notificationStateMode = _bc.NotificationStateModes.Where(n => n.UserName.Equals(userName));
            _bc.NotificationStateModes.DeleteAllOnSubmit(notificationStateMode);
            _bc.SubmitChanges();
        }

        /// <summary>
        /// Only NotificationStateModeId is read from each item, and each one costs a separate
        /// lookup query.
        /// </summary>
        public void DeleteNotificationStateModeSet(List<NotificationStateModesInfo> lstNotificationStateModesInfo)
        {
            var lstNotificationStateModesBusinessObject = new List<NotificationStateMode>();
            foreach (var notificationStateModesInfo in lstNotificationStateModesInfo)
            {
                var notificationStateMode = _bc.NotificationStateModes.Where(n => n.NotificationStateModeId == notificationStateModesInfo.NotificationStateModeId).FirstOrDefault();
                // An id that is no longer in the table has nothing to delete.
                if (notificationStateMode != null)
                    lstNotificationStateModesBusinessObject.Add(notificationStateMode);
            }
            
            _bc.NotificationStateModes.DeleteAllOnSubmit(lstNotificationStateModesBusinessObject);
            _bc.SubmitChanges();
        }

        #endregion Public Methods

        #region Private Methods

        private IEnumerable<NotificationStateMode> GetNotificationStateModeSetBusinessObjectByUserId(string userName)
        {
            return _bc.NotificationStateModes.Where(stateModeSet => stateModeSet.UserName.Equals(userName));
        }

        private void InsertSelectedModeState(List<NotificationStateModesInfo> selectedStateModeSets)
        {
            var notificationStateModeSetList = new List<NotificationStateMode>(); // notificationStateModeSetList is a NotificationStateMode List which is empty & we are adding NotificationStateModesInfo to it
            // The converter's return value replaces the empty list, and that returned list is what
            // gets queued for insert.
            notificationStateModeSetList = NotificationClassConverter.CopyNotificationStateModeSetInfoListToNotificationStateModeSet(selectedStateModeSets, notificationStateModeSetList);
            _bc.NotificationStateModes.InsertAllOnSubmit(notificationStateModeSetList);
        }


        /// <summary>
        /// A state reached by two activities is added twice. This has no effect on the result,
        /// because the list is only tested with Contains when state ids are picked.
        /// </summary>
        private static WorkflowStatesInfo GetWorkflowStatesForTheUserRoles(String userName, List<string> roles, Workflow workflowInfo)
        {
            List<string> states = new List<string>();
            foreach (Activity activity in workflowInfo.Activites)
            {
                RoutingRule routingRule = ConfigParser.GetRoutingRuleForTheActivity(workflowInfo.WorkflowName, activity.ActivityName, activity.State);
                // Each activity is checked against its own routing rule for the user name and
                // roles, and only a true result adds the state.
                bool isAllowed = new RoutingRuleManager().GetRoutingValue(routingRule, userName, roles);
                if (isAllowed)
                {
                    states.Add(activity.State);
                }

            }
            return new WorkflowStatesInfo { WorkflowName = workflowInfo.WorkflowName, States = states };
        }



        private IEnumerable<NotificationStateMode> GetNotificationStateModesByState(string workflowname, string statename)
        {
            // The two filters combine as AND, so only rows whose state matches both this workflow
            // name and this state name are returned.
            return _bc.NotificationStateModes.Where(notificationStateModeSet => notificationStateModeSet.NotificationState.StateName == statename).Where(notificationStateModeSet => notificationStateModeSet.NotificationState.WorkflowName == workflowname);
        }

        /// <summary>
        /// Writes one pending notification per stored row for this workflow and state. If no row
        /// matches, it inserts nothing and the submit has nothing to send.
        /// </summary>
        public void AppendWorkflowNotifications(string workflowname, string statename, int workflowinstanceid)
        {
            List<NotificationStateMode> notificationStateModes = GetNotificationStateModesByState(workflowname, statename).ToList();
            List<NotificationInstance> lstworkflowNotification = new List<NotificationInstance>();

            foreach (NotificationStateMode notificationStateMode in notificationStateModes)
            {
                var notification = new NotificationInstance();
                notification.UserName = notificationStateMode.UserName;
                notification.WorkflowInstanceId = workflowinstanceid;
                notification.WorkflowName = workflowname;
                notification.StateName = statename;

                WorkflowManager workflowManager = new WorkflowManager();
                // The attributes and the email action depend only on the workflow instance and
                // state. Every user's notification therefore gets the same subject and body.
                List<DbAttribute> attributes =  workflowManager.GetAttributes(workflowinstanceid);
                List<KeyValuePair<string,string>> tagsAndValues = new List<KeyValuePair<string,string>>();
                foreach(DbAttribute attribute in attributes)
                {
                    tagsAndValues.Add(new KeyValuePair<string, string>(attribute.Name, attribute.Value));
                }
                string emailAction = ConfigParser.GetEmailActionForActivity(workflowname, statename);
                notification.NotificationSubject = MailMan.ReplaceTagsInSubject(tagsAndValues, emailAction);
                notification.NotificationBody = MailMan.ReplaceTagsInBody(tagsAndValues, emailAction);
                // NotificationSent is set to false, so a new instance starts as not yet sent.
                // GenerationTime uses local time.
                notification.NotificationSent = false;
                notification.GenerationTime = DateTime.Now;
               
                lstworkflowNotification.Add(notification);
            }
            
            // All instances go out in one submit, so a failure inserts none of them.
            _bc.NotificationInstances.InsertAllOnSubmit(lstworkflowNotification);
            _bc.SubmitChanges();
        }

         #endregion Private Methods
    }
}
