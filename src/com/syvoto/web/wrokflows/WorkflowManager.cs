/*
 * Keeps workflow instances in a database and moves them between activities and states as read from
 * workflow configuration. An instance is created at an activity. Each fired action is looked up
 * under the instance's current activity, and its conditions are checked against the instance's
 * stored XML attributes. A plug-in class then runs, the instance moves to the resulting activity
 * and is saved, and notifications may follow. Before an action fires, a snapshot of the instance
 * can be written to an audit trail, which RevertWorkflow restores from, newest snapshot first. All
 * reads and writes go through one data context per manager object, so entities loaded in one call
 * stay tracked for later SubmitChanges calls on that object.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using com.syvoto.web.wrokflows.DTOs;
using com.syvoto.logging;
using System.Xml.Linq;
using com.syvoto.logging.Enums;
using com.velberel.crux.web.wrokflows;
using com.syvoto.configuration;
using Action = com.syvoto.web.wrokflows.Action;

namespace com.syvoto.web.wrokflows
{
    public class WorkflowManager
    {

        /// <summary>
        /// Built per manager object from the configured connection string and shared by every
        /// method, so an entity loaded by one call stays tracked and is saved by any later
        /// SubmitChanges on the same manager.
        /// </summary>
        BusinessObjectsDataContext bc =
            new BusinessObjectsDataContext(CruxConfigurationManager.GetCruxDBConnectionString());


        /// <summary>
        /// Starts the instance at the configured start activity and state; when the start activity
        /// has a default action with both a DLL and a class, that action is fired after the
        /// insert, so it runs against the saved instance and its id.
        /// </summary>
        public int CreateWorkflowInstance(string WorkflowName, string Comments, string ActionName, string UserId, object BusinessObjectData)
        {
            try
            {
                // The configuration supplies the workflow name and type and the start activity,
                // whose activity name and state become the new instance's position.
                Workflow wfl = ConfigParser.GetWorkflowConfiguration(WorkflowName);
                WorkflowInstance wfi = new WorkflowInstance();
                wfi.WorkflowName = wfl.WorkflowName;
                wfi.WorkflowType = wfl.WorkflowType;
                wfi.ActivityName = wfl.StartActivity.ActivityName;
                wfi.ActionName = ActionName;
                wfi.StateName = wfl.StartActivity.State;
                wfi.LastModifiedBy = UserId;
                wfi.LastModifiedOn = DateTime.Now;
                wfi.Comments = Comments;
                // The id is only assigned by the database on SubmitChanges, so the instance is
                // saved before its default action fires and its id is returned.
                bc.WorkflowInstances.InsertOnSubmit(wfi);
                bc.SubmitChanges();
                //InvokePluggable Action for the start activity
                Action action = wfl.StartActivity.DefaultAction;
                //if action is not null then oly invoke else just continue
                if (action != null && !string.IsNullOrEmpty(action.ActionDll) &&
                    !string.IsNullOrEmpty(action.ActionClass))
                {
                    // Firing re-reads the action by name under the start activity, so the instance
                    // may already have left the start activity when its id is returned; a default
                    // action lacking a DLL or class is skipped and the instance stays at the
                    // start.
                    FireActionOnWorkflowInstance(wfi, action.ActionName, BusinessObjectData, UserId);
                }
                return wfi.WorkflowInstanceId;
            }
            catch (Exception ex)
            {
                // Failures are logged with message and stack trace, then rethrown with a bare
                // throw so the caller keeps the original stack.
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Exception, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Places a new instance at an activity and state chosen by the caller rather than the
        /// configured start; only the workflow name and type come from configuration, and no action
        /// or plug-in runs.
        /// </summary>
        public int CreateWorkflowInstance(string WorkflowName,string ActivityName, string ActionName,string StateName, string Comments, string UserId, object BusinessObjectData)
        {
            try
            {
                Workflow wfl = ConfigParser.GetWorkflowConfiguration(WorkflowName);
                WorkflowInstance wfi = new WorkflowInstance
                {
                    WorkflowName = wfl.WorkflowName,
                    WorkflowType = wfl.WorkflowType,
                    ActivityName = ActivityName,
                    ActionName = ActionName,
                    StateName = StateName,
                    LastModifiedBy = UserId,
                    LastModifiedOn = DateTime.Now,
                    Comments = Comments
                };
                bc.WorkflowInstances.InsertOnSubmit(wfi);
                bc.SubmitChanges();
                // Read after SubmitChanges, once the database has assigned the id.
                return wfi.WorkflowInstanceId;
            }
            catch (Exception ex)
            {
                ApplicationLogger.LogApplicationMessage(ex.Message, ApplicationLogType.Exception, ex.StackTrace);
                throw;
            }
        }

        /// <summary>
        /// Moves a tracked instance by one action: the plug-in runs first, then the instance takes
        /// the target activity's name and state and is saved, then notifications are appended for
        /// the new state. Example: at activity A, action Approve targets B and has no conditions;
        /// A's Approve plug-in runs while the instance still shows A, then the instance is saved at
        /// B with B's state.
        /// </summary>
        private void FireActionOnWorkflowInstance(WorkflowInstance workFlowInstance, string ActionName, object BusinessData, string UserId)
        {
            //retrieve the action for the given activity
            Action action = ConfigParser.GetAction(workFlowInstance.WorkflowName, workFlowInstance.ActivityName, ActionName);
            // An action name unknown under the current activity stops the call before any plug-in
            // runs or any field changes.
            if(action == null) throw new Exception("Action not found for the " + workFlowInstance.ActivityName + " activity");
                //get the possible conditions for this action
                List<Condition> actionConditions = ConfigParser.GetConditions(workFlowInstance.WorkflowName, workFlowInstance.ActivityName, ActionName);
                // With no conditions this default result leaves the resultant activity empty, so
                // the action's own target is used and the action's own plug-in fires.
                ConditionResult conditionResult = new ConditionResult { FireParentActivityPlugin = true };
                // When conditions exist, the first one fully met decides both the target activity
                // and which plug-in runs.
                if (actionConditions != null && actionConditions.Count>0)
                {
                    //parse the conditions and get the possible activity and set the resultantactivity
                    conditionResult = GetResultantActivityByCondition(workFlowInstance, actionConditions, action, BusinessData);
                }
                //if no condition is met then run the parent activity action
                if (conditionResult.FireParentActivityPlugin)
                {
                    // Runs only when no condition matched, so a matched condition's own plug-in
                    // replaces the action's plug-in rather than adding to it.
                    InvokePluggableAction(action, BusinessData, workFlowInstance);
                }
                //if there was some resultant activity then only set it 
                if (!string.IsNullOrEmpty(conditionResult.ResultantActivity))
                action
                    .ResultantAcitivity = conditionResult.ResultantActivity;

                //now get the resultant activity and change the workflow instance 
                Activity targetActivity = ConfigParser.GetActivity(workFlowInstance.WorkflowName,action.ResultantAcitivity);
                // The recorded action name is the one fired, while activity and state come from
                // the target activity.
                workFlowInstance.ActivityName = targetActivity.ActivityName;
                workFlowInstance.ActionName = ActionName;
                workFlowInstance.StateName = targetActivity.State;
                workFlowInstance.LastModifiedBy = UserId;
                workFlowInstance.LastModifiedOn = DateTime.Now;
                // Notifications below are appended only after this save succeeds; if SubmitChanges
                // throws, none are sent.
                bc.SubmitChanges();
                //Invoke emailing if needed
                bool NotificationsOn = ConfigParser.GetWorkflowConfiguration(workFlowInstance.WorkflowName).WorkflowNotificationsOn;
                // The workflow configuration is read again here; the flag is set per workflow, not
                // per action.
                if (NotificationsOn)
                {
                    WorkflowEmailNotifications emailNotifications = new WorkflowEmailNotifications();
                    emailNotifications.AppendWorkflowNotifications(workFlowInstance.WorkflowName, workFlowInstance.StateName, workFlowInstance.WorkflowInstanceId);
                }

       

        }

        /// <summary>
        /// Loads the instance by id; an id of 0 gives a blank, unsaved instance rather than a
        /// database row.
        /// </summary>
        public void FireActionOnWorkflowInstance(int workFlowInstanceId, string ActionName, string UserId, object BusinessData, bool AddActionToAuditTrail)
        {

            WorkflowInstance wfInstance = GetDbWorkflowInstance(workFlowInstanceId);

            // An action the current activity lacks throws here, before the audit entry is written.
            ConfigParser.GetAction(wfInstance.WorkflowName, wfInstance.ActivityName, ActionName);
            //add the action to the Audit trail before firing the action if needed 
            if (AddActionToAuditTrail) AddToAuditTrail(wfInstance);
            // The audit snapshot, when written, holds the position before this call, which is what
            // RevertWorkflow later restores.
            FireActionOnWorkflowInstance(wfInstance, ActionName, BusinessData, UserId);

        }

        /// <summary>
        /// Sets activity, action and state directly with no action lookup, plug-in, audit entry or
        /// notification, and leaves LastModifiedBy and LastModifiedOn unchanged; Single throws if
        /// no row has the id.
        /// </summary>
        public void TransmitWorkflowToState(int WorkflowInstanceId, string ActivityName, string ActionName, string StateName)
        {
            WorkflowInstance wfi = bc.WorkflowInstances.Single(p => p.WorkflowInstanceId == WorkflowInstanceId);
            wfi.ActivityName = ActivityName;
            wfi.ActionName = ActionName;
            wfi.StateName = StateName;
            bc.SubmitChanges();
        }


        /// <summary>
        /// Copies every instance column, attributes included, into a new audit row and saves it at
        /// once, apart from the later save of the moved instance.
        /// </summary>
        private void AddToAuditTrail(WorkflowInstance workflowInstance)
        {
            WorkflowInstanceAuditTrail auditTrail = new WorkflowInstanceAuditTrail();
            auditTrail.WorkflowInstanceId = workflowInstance.WorkflowInstanceId;
            auditTrail.WorkflowName = workflowInstance.WorkflowName;
            auditTrail.WorkflowType = workflowInstance.WorkflowType;
            auditTrail.ActivityName = workflowInstance.ActivityName;
            auditTrail.ActionName = workflowInstance.ActionName;
            auditTrail.Comments = workflowInstance.Comments;
            auditTrail.LastModifiedBy = workflowInstance.LastModifiedBy;
            auditTrail.LastModifiedOn = workflowInstance.LastModifiedOn;
            auditTrail.StateName = workflowInstance.StateName;
            auditTrail.Attributes = workflowInstance.Attributes;
            bc.WorkflowInstanceAuditTrails.InsertOnSubmit(auditTrail);
            bc.SubmitChanges();
        }


        /// <summary>
        /// Loads the class by assembly name and type name, and runs nothing unless both are set.
        /// The created object must implement ICruxActivity or the cast throws; it receives the
        /// business data, the action name and the instance id.
        /// </summary>
        private void InvokePluggableAction(Action action, object BusinessData, WorkflowInstance workflowInstance)
        {
            if (!string.IsNullOrEmpty(action.ActionDll) &&
                    !string.IsNullOrEmpty(action.ActionClass))
            {
                var handle = Activator.CreateInstance(action.ActionDll, action.ActionClass);
                if (handle != null)
                {
                    ICruxActivity activity = (ICruxActivity)handle.Unwrap();
                    activity.Action(BusinessData, action.ActionName, workflowInstance.WorkflowInstanceId);
                }

            }
        }


        /// <summary>
        /// Id 0 short-circuits to a new, untracked instance with default fields; any other id must
        /// match exactly one row or Single throws.
        /// </summary>
        private WorkflowInstance GetDbWorkflowInstance(int WorkflowInstanceId)
        {
            if (WorkflowInstanceId == 0) return new WorkflowInstance();
            return bc.WorkflowInstances.Single(p => p.WorkflowInstanceId == WorkflowInstanceId);
        }
        /// <summary>
        /// These queries are deferred: nothing runs until the result is enumerated, then it runs
        /// against the shared context, and each row is converted to the information type as it is
        /// read.
        /// </summary>
        public IEnumerable<WorkflowInstanceInformation> GetWorkflowInstancesByState(string StateName)
        {
            return from instance in bc.WorkflowInstances
                   where instance.StateName == StateName
                   select WorkflowClassConverter.CopyWorkflowInstanceToWorkflowInstanceInformation(instance);

        }

        public IEnumerable<WorkflowInstanceInformation> GetWorkflowInstancesByType(string WorkflowType)
        {
            return from instance in bc.WorkflowInstances
                   where instance.WorkflowType == WorkflowType
                   select WorkflowClassConverter.CopyWorkflowInstanceToWorkflowInstanceInformation(instance);
        }


        public WorkflowInstanceInformation GetWorkflowInstance(int WorkflowInstanceId)
        {
            return WorkflowClassConverter.CopyWorkflowInstanceToWorkflowInstanceInformation(GetDbWorkflowInstance(WorkflowInstanceId));
        }

        public IEnumerable<WorkflowInstanceInformation> GetWorkflowInstances(List<int> workflowInstanceIds)
        {
            // Contains on the id list becomes a SQL IN test; an empty list yields no rows.
            return bc.WorkflowInstances.Where(instance => workflowInstanceIds.Contains(instance.WorkflowInstanceId)).Select(instance => WorkflowClassConverter.CopyWorkflowInstanceToWorkflowInstanceInformation(instance));
        }

        public IEnumerable<WorkflowInstanceInformation> GetWorkflowInstancesByUserName(string userName)
        {
            // Matches the last modifier only, which every fired action overwrites, so an instance
            // drops out of a user's list once someone else acts on it.
            return bc.WorkflowInstances.Where(wkfInstance => wkfInstance.LastModifiedBy.Equals(userName)).Select(wkfInstance => WorkflowClassConverter.CopyWorkflowInstanceToWorkflowInstanceInformation(wkfInstance));
        }
        public IEnumerable<WorkflowInstanceInformation> GetWorkflowInstanceAuditTrails(int workflowInstanceId)
        {
            // Id 0 answers with an empty list without querying.
            if (workflowInstanceId == 0) return new List<WorkflowInstanceInformation>();
            return bc.WorkflowInstanceAuditTrails.Where(auditTrail => auditTrail.WorkflowInstanceId == workflowInstanceId).Select(auditTrail => WorkflowClassConverter.CopyWorkflowInstanceAuditTrailToWorkflowInstanceInformation(auditTrail));
        }

        /// <summary>
        /// Lists the actions configured under the instance's current activity, which are the names
        /// FireActionOnWorkflowInstance accepts at this point.
        /// </summary>
        public List<string> GetActionNamesForTheWorkflowInstance(int workflowInstanceId)
        {
            WorkflowInstanceInformation wfInstance = GetWorkflowInstance(workflowInstanceId);
            List<Action> actions = ConfigParser.GetActionsForActivity(wfInstance.WorkflowName, wfInstance.ActivityName);
            return actions.Select(a => a.ActionName).ToList();
        }


        /// <summary>
        /// Removes only the instance row; its audit rows are removed separately by
        /// DeleteWorkflowInstanceAuditTrail.
        /// </summary>
        public void DeleteWorkflow(int workflowInstanceid)
        {
            WorkflowInstance workflow = GetDbWorkflowInstance(workflowInstanceid);

            bc.WorkflowInstances.DeleteOnSubmit(workflow);
            bc.SubmitChanges();
        }

        public void DeleteWorkflowInstanceAuditTrail(int workflowInstanceid)
        {
            var workflowAuditTrail = bc.WorkflowInstanceAuditTrails.Where(auditTrail => auditTrail.WorkflowInstanceId == workflowInstanceid);
            bc.WorkflowInstanceAuditTrails.DeleteAllOnSubmit(workflowAuditTrail);
            bc.SubmitChanges();
        }

        /// <summary>
        /// Restores the instance from its newest audit snapshot and removes that snapshot, so
        /// repeated calls step back one fired action at a time. Example: snapshots were taken at A
        /// and then B, and the instance is now at C; the first call restores B, the second A, and
        /// the third finds no snapshot and returns false.
        /// </summary>
        public bool RevertWorkflow(int workflowInstanceId)
        {
            bool RevertStatus = true;
            try
            {
                // Sorted in SQL, then materialised so the conversion runs in memory; LastOrDefault
                // takes the entry with the latest LastModifiedOn.
                var lastInfo = (from auditEntry in
                                    (from auditTrail in bc.WorkflowInstanceAuditTrails
                                     where auditTrail.WorkflowInstanceId == workflowInstanceId
                                     orderby auditTrail.LastModifiedOn
                                     select auditTrail).ToList()
                                select WorkflowClassConverter.CopyWorkflowInstanceAuditTrailToWorkflowInstanceInformation(auditEntry)).LastOrDefault();
                if (lastInfo == null) return false;
                WorkflowInstance wfDb = bc.WorkflowInstances.Single(p => p.WorkflowInstanceId == workflowInstanceId);
                wfDb.ActivityName = lastInfo.ActivityName;
                wfDb.ActionName = lastInfo.ActionName;
                wfDb.StateName = lastInfo.StateName;
                wfDb.LastModifiedBy = lastInfo.LastModifiedBy;
                wfDb.LastModifiedOn = lastInfo.LastModifiedOn;
                wfDb.Attributes = lastInfo.Attribute;
                wfDb.WorkflowName = lastInfo.WorkflowName;
                wfDb.WorkflowType = lastInfo.WorkflowType;
                wfDb.Comments = lastInfo.Comments;
                // The snapshot just restored is the one removed.
                WorkflowInstanceAuditTrail wfAudit = bc.WorkflowInstanceAuditTrails.Where(p => p.WorkflowInstanceId == workflowInstanceId).OrderByDescending(p => p.LastModifiedOn).First();
                bc.WorkflowInstanceAuditTrails.DeleteOnSubmit(wfAudit);
                bc.SubmitChanges();
            }
            catch (Exception)
            {
                // Any exception, such as Single finding no instance row, becomes false instead of
                // propagating, and it is not logged.
                RevertStatus = false;
            }
            return RevertStatus;
        }

        /// <summary>
        /// Replaces the whole attribute set with the given list rather than merging into it. Escape
        /// turns quotes, apostrophes, ampersands and angle brackets into entities, so values stay
        /// valid inside the single-quoted XML attributes. Example: Name Amount with Value 5 gives a
        /// DBAttributes root holding one DBAttribute element with those two attributes; an empty
        /// list gives an empty root.
        /// </summary>
        public void SetAttribute(int workflowInstanceid, List<DbAttribute> WorkflowAttributes)
        {
            StringBuilder sbAttributes = new StringBuilder();
            sbAttributes.Append("<DBAttributes>");
            // Duplicate names are written as given; condition checks later take the first match by
            // name.
            foreach (DbAttribute dbattribute in WorkflowAttributes)
            {
                sbAttributes.AppendFormat("<DBAttribute Name='{0}' Value='{1}'/>", System.Security.SecurityElement.Escape(dbattribute.Name), System.Security.SecurityElement.Escape(dbattribute.Value));
            }
            sbAttributes.Append("</DBAttributes>");
            WorkflowInstance wfDb = GetDbWorkflowInstance(workflowInstanceid);
            wfDb.Attributes = sbAttributes.ToString();
            bc.SubmitChanges();
        }

        public List<DbAttribute> GetAttributes(int workflowInstanceid)
        {

            // Id 0 yields a blank instance whose null attributes parse to an empty list.
            WorkflowInstance wfDb = GetDbWorkflowInstance(workflowInstanceid);
            return ConvertAttributeXmlToDTO(wfDb.Attributes);
        }


        /// <summary>
        /// Expects a DBAttributes root; a missing Name or Value becomes an empty string, an instance
        /// with no attributes yet gives an empty list, and a malformed string makes Parse throw.
        /// </summary>
        private List<DbAttribute> ConvertAttributeXmlToDTO(string attributexml)
        {
            XElement attributesElement = XElement.Parse(attributexml ?? "<DBAttributes/>");
            return (from dbattr in attributesElement.Elements("DBAttribute") select new DbAttribute { Name = dbattr.Attribute("Name") == null ? string.Empty : (String.IsNullOrEmpty(dbattr.Attribute("Name").Value) ? string.Empty : dbattr.Attribute("Name").Value), Value = dbattr.Attribute("Value") == null ? string.Empty : (string.IsNullOrEmpty(dbattr.Attribute("Value").Value) ? string.Empty : dbattr.Attribute("Value").Value) }).ToList();
        }



        /// <summary>
        /// Walks the conditions in configured order and stops at the first whose sub-conditions all
        /// pass; that condition supplies the target activity and may run its own plug-in. A
        /// sub-condition fails when the instance lacks the attribute or its data type is not one of
        /// the listed names. A condition with no sub-conditions never matches, because the flag
        /// stays false.
        /// </summary>
        private ConditionResult GetResultantActivityByCondition(WorkflowInstance workFlowInstance, List<Condition> actionConditions, Action action, object BusinessData)
        {
            ConditionResult result = new ConditionResult();
            result.FireParentActivityPlugin = false;
            bool ConditionMet = false;

            // Parsed once per call; every sub-condition looks up its attribute in this list.
            List<DbAttribute> instanceAttributes = ConvertAttributeXmlToDTO(workFlowInstance.Attributes);

            //now iterate thru every condition to see if any of them is true , if yes select that activity and set the resultantactivity and stop further processing
            foreach (Condition condition in actionConditions)
            {
                //loop thru all the subconditions of a condition to check if all of them are met
                ConditionMet = false;

              

                foreach (SubCondition subConditon in condition.SubConditions)
                {
                    ConditionMet = false;
                    // Attribute names match ignoring case, and with duplicates the first in stored
                    // order is used.
                    DbAttribute dbattribute = instanceAttributes.Where(c => c.Name.ToLower().Equals(subConditon.AttributeName.ToLower())).FirstOrDefault();

                    if (dbattribute != null)
                    {
                        //compare the sub condition value with the db value and evaluate, with the right kind of data type 
                        switch (subConditon.DataType.ToLower())
                        {
                            case "int":
                            case "long":
                            case "double":
                            case "decimal":
                                ConditionMet = (MeetCondition(subConditon.ConditionKey, dbattribute.Value, subConditon.Value1, subConditon.Value2, "numeric") ? true : false);
                                break;

                            case "date":
                            case "datetime":
                                ConditionMet = (MeetCondition(subConditon.ConditionKey, dbattribute.Value, subConditon.Value1, subConditon.Value2, "datetime") ? true : false);
                                break;

                            case "text":
                            case "string":
                                ConditionMet = (MeetCondition(subConditon.ConditionKey, dbattribute.Value, subConditon.Value1, subConditon.Value2, "string") ? true : false);
                                break;

                            case "bool":
                            case "boolean":
                                ConditionMet = (MeetCondition(subConditon.ConditionKey, dbattribute.Value, subConditon.Value1, subConditon.Value2, "boolean") ? true : false);
                                break;
                        }
                    }


                    // Stops at the first failed sub-condition, so all must pass for the condition
                    // to count. Example: with sub-conditions Amount greaterthan 100 and Region
                    // equal North, and stored values 150 and South, the first passes, the second
                    // fails, and the next condition is tried.
                    if (!ConditionMet) break;
                }
                if (ConditionMet)
                {
                    // A matched condition with an empty ResultantActivity still suppresses the
                    // parent plug-in, and the caller then falls back to the action's own target.
                    result.ResultantActivity = condition.ResultantActivity;
                    if (!string.IsNullOrEmpty(condition.ActionClass))
                    {
                        // The condition plug-in receives the parent action's name, not a name of
                        // its own.
                        InvokePluggableActionOnCondition(action.ActionName, condition.ActionClass, BusinessData, workFlowInstance);
                    }
                    break;
                }
            }

            //if no condition was met then only invoke the parent plugin
            result.FireParentActivityPlugin = (ConditionMet ? false : true);
            // FireParentActivityPlugin is true exactly when the loop ended without a match.
            return result;
        }

        /// <summary>
        /// Converts the stored value and the configured bounds to the given type family and hands
        /// them to the matching comparer; the defaults declared here matter only for the branch
        /// taken. A stored value that does not convert makes Convert throw, and the exception
        /// propagates out through the action firing.
        /// </summary>
        private bool MeetCondition(string conditionKey, string dbAttributeValue, string actionConditionValue1, string actionConditionValue2, string dataType)
        {
            bool ConditionMet = false;
            double dbValueDouble = 0;
            double configValue1Double = 0;
            double configValue2Double = 0;
            DateTime dbValueDate = DateTime.Now;
            DateTime configValue1Date = DateTime.Now;
            DateTime configValue2Date = DateTime.Now;
            string dbValueString = string.Empty;
            string configValue1String = string.Empty;
            bool dbValueBoolean = false;
            bool configValueBoolean = false;

            switch (dataType.ToLower())
            {
                case "numeric":
                    dbValueDouble = Convert.ToDouble(dbAttributeValue);
                    // An empty bound counts as 0. Example: stored 15 with between, Value1 10 and
                    // Value2 20 gives 10 <= 15 <= 20, so the result is true.
                    configValue1Double = (string.IsNullOrEmpty(actionConditionValue1) ? 0 : Convert.ToDouble(actionConditionValue1));
                    configValue2Double = (string.IsNullOrEmpty(actionConditionValue2) ? 0 : Convert.ToDouble(actionConditionValue2));
                    ConditionMet = CompareNumericValues(conditionKey, dbValueDouble, configValue1Double, configValue2Double);
                    break;

                case "datetime":
                    dbValueDate = Convert.ToDateTime(dbAttributeValue);
                    // An empty date bound means the current time, so lessthan with no Value1 tests
                    // whether the stored date is already past.
                    configValue1Date = (string.IsNullOrEmpty(actionConditionValue1) ? DateTime.Now : Convert.ToDateTime(actionConditionValue1));
                    configValue2Date = (string.IsNullOrEmpty(actionConditionValue2) ? DateTime.Now : Convert.ToDateTime(actionConditionValue2));
                    ConditionMet = CompareDateTimeValues(conditionKey, dbValueDate, configValue1Date, configValue2Date);
                    break;

                case "string":
                    dbValueString = dbAttributeValue;
                    configValue1String = actionConditionValue1;
                    // Strings use only Value1, and the comparer's tests are ordinal and
                    // case-sensitive.
                    ConditionMet = CompareStringValues(conditionKey, dbValueString, configValue1String);
                    break;

                case "boolean":
                    // Convert.ToBoolean accepts True or False in any case and throws for other
                    // text; only Value1 is compared.
                    dbValueBoolean = Convert.ToBoolean(dbAttributeValue);
                    configValueBoolean = Convert.ToBoolean(actionConditionValue1);
                    ConditionMet = (dbValueBoolean == configValueBoolean ? true : false);
                    break;
            }
            return ConditionMet;
        }




        /// <summary>
        /// An unrecognised key leaves the result false; between includes both ends and is the only
        /// key that reads configValue2.
        /// </summary>
        private bool CompareNumericValues(string conditionKey, double dbValue, double configValue1, double configValue2)
        {
            bool IsTrue = false;
            switch (conditionKey.ToLower())
            {
                case "equal":
                    IsTrue = (dbValue == configValue1 ? true : false);
                    break;

                case "notequal":
                    IsTrue = (dbValue != configValue1 ? true : false);
                    break;

                case "lessthan":
                    IsTrue = (dbValue < configValue1 ? true : false);
                    break;

                case "lessthanequal":
                    IsTrue = (dbValue <= configValue1 ? true : false);
                    break;

                case "greaterthan":
                    IsTrue = (dbValue > configValue1 ? true : false);
                    break;

                case "greaterthanequal":
                    IsTrue = (dbValue >= configValue1 ? true : false);
                    break;

                case "between":
                    IsTrue = (dbValue >= configValue1 && dbValue <= configValue2 ? true : false);
                    break;
            }
            return IsTrue;
        }

        /// <summary>
        /// Same keys and rules as the numeric comparer, applied to full DateTime values, time of
        /// day included.
        /// </summary>
        private bool CompareDateTimeValues(string conditionKey, DateTime dbValue, DateTime configValue1, DateTime configValue2)
        {
            bool IsTrue = false;
            switch (conditionKey.ToLower())
            {
                case "equal":
                    IsTrue = (dbValue == configValue1 ? true : false);
                    break;

                case "notequal":
                    IsTrue = (dbValue != configValue1 ? true : false);
                    break;

                case "lessthan":
                    IsTrue = (dbValue < configValue1 ? true : false);
                    break;

                case "lessthanequal":
                    IsTrue = (dbValue <= configValue1 ? true : false);
                    break;

                case "greaterthan":
                    IsTrue = (dbValue > configValue1 ? true : false);
                    break;

                case "greaterthanequal":
                    IsTrue = (dbValue >= configValue1 ? true : false);
                    break;

                case "between":
                    IsTrue = (dbValue >= configValue1 && dbValue <= configValue2 ? true : false);
                    break;
            }
            return IsTrue;
        }

        /// <summary>
        /// Only equal, notequal, in and contains are known here; any other key, ordering keys
        /// included, gives false.
        /// </summary>
        private bool CompareStringValues(string conditionKey, string dbValue, string configValue1)
        {
            bool IsTrue = false;
            switch (conditionKey.ToLower())
            {
                case "equal":
                    IsTrue = dbValue.Equals(configValue1);
                    break;

                case "notequal":
                    IsTrue = (!dbValue.Equals(configValue1));
                    break;

                case "in":
                case "contains":
                    // Both in and contains test whether the stored value holds Value1 as a
                    // substring. Example: stored north-east with Value1 east is true.
                    IsTrue = (dbValue.Contains(configValue1));
                    break;
            }
            return IsTrue;
        }


        /// <summary>
        /// Resolves the class with Type.GetType, which needs an assembly-qualified name unless the
        /// type is in the calling assembly or the core library. An unresolved type, or one that
        /// does not implement ICruxActivity, is skipped without error, and the type needs a public
        /// parameterless constructor.
        /// </summary>
        private void InvokePluggableActionOnCondition(string actionName, string actionClass, object BusinessData, WorkflowInstance workflowInstance)
        {
            //if the condition plugin is availabe then invoke it 
            if (!string.IsNullOrEmpty(actionClass))
            {
                Type resultActionType = Type.GetType(actionClass);
                ICruxActivity cruxAction = null;
                if (resultActionType != null)
                {
                    cruxAction = Activator.CreateInstance(resultActionType) as ICruxActivity;
                    if (cruxAction != null)
                    {
                        cruxAction.Action(BusinessData, actionName, workflowInstance.WorkflowInstanceId);
                    }
                }
            }
        }
    }
}
