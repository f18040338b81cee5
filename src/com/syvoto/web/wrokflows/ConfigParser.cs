/*
 * Reads one workflow's XML configuration file and turns it into Workflow, Activity, Action,
 * Condition and RoutingRule objects. Each public method starts from a workflow name. That name
 * selects the file under the configured workflow folder, and the file's root Workflow element must
 * carry the same Name. The parsed document is kept in the ASP.NET cache, so repeated lookups avoid
 * disk reads and pick up the file again after it changes. Activities, actions and rules are found
 * again by name on each call instead of being held as elements, so building one Workflow walks the
 * same document many times. Missing required elements or attributes surface as exceptions, while
 * absent optional attributes leave fields unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Web;

using com.syvoto.web.wrokflows.DTOs;
using com.syvoto.configuration;


namespace com.syvoto.web.wrokflows
{
    /// <summary>
    /// Holds no fields; the only state is the HttpRuntime.Cache entry for each workflow, which
    /// every request shares.
    /// </summary>
    public static class ConfigParser
    {

        /// <summary>
        /// Returns the parsed file for WorkflowName and loads it on a cache miss. The path is the
        /// configuration folder, then the workflow folder, then WorkflowName plus .xml. With
        /// folders Config and Workflows and the name Leave, it maps ~/Config/Workflows/Leave.xml. A
        /// miss needs a live HttpContext for MapPath.
        /// </summary>
        private static XDocument LoadConfigurationDocument(String WorkflowName)
        {
            // The key appends _workflow to the name, so each workflow gets its own entry. The
            // returned document is shared by all callers, and the code here only reads it.
            XDocument cachedXDoc = (XDocument)HttpRuntime.Cache.Get(WorkflowName + "_workflow");
            if (cachedXDoc == null)
            {
                string configFolder = CruxConfigurationManager.GetConfigurationFolderName();
                string workflowFolder =  CruxConfigurationManager.GetWorkflowFolderName();

                string xmlPathForWorkflow = HttpContext.Current.Server.MapPath("~/" + configFolder + "/" + workflowFolder + "/" + WorkflowName +  ".xml");
                cachedXDoc = XDocument.Load(xmlPathForWorkflow);

                // The file dependency evicts the entry as soon as the XML changes on disk. The
                // absolute expiry drops it seven days after loading, and TimeSpan.Zero means no
                // sliding expiry. If another request added the key first, Add keeps that entry,
                // but this call still returns the document it just loaded.
                HttpRuntime.Cache.Add(WorkflowName + "_workflow", cachedXDoc, new System.Web.Caching.CacheDependency(xmlPathForWorkflow),
                    DateTime.Now.AddDays(7), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);
            }

            return cachedXDoc;
        }


        /// <summary>
        /// Lists Workflow by WorkflowName, workflowName should be same as the configuration file name
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <returns></returns>

        public static Workflow GetWorkflowConfiguration(string WorkflowName)
        {
            Workflow workflowObj = new Workflow();
            XElement workflowElement = GetWorkflowElement(WorkflowName);
            // Name, EmailNotificationsOnStateChange, Type, StartActivity and EndActivity must all
            // be present on the Workflow element; if one is absent, reading its Value throws
            // NullReferenceException.
            workflowObj.WorkflowName = workflowElement.Attribute("Name").Value;
            // Boolean.Parse accepts only true or false, ignoring case and surrounding spaces; any
            // other text throws FormatException.
            workflowObj.WorkflowNotificationsOn = Boolean.Parse(workflowElement.Attribute("EmailNotificationsOnStateChange").Value);
            workflowObj.WorkflowType = workflowElement.Attribute("Type").Value;
            // Every Activity element is built in full, including its actions and default action,
            // so one malformed activity fails the whole call.
            workflowObj.Activites = GetActivitiesForWorflow(WorkflowName);

            var start = workflowElement.Attribute("StartActivity").Value;
            var end = workflowElement.Attribute("EndActivity").Value;

            // StartActivity and EndActivity are built separately from the Activities list, so they
            // match the corresponding list entries in content but are not the same objects.
            workflowObj.StartActivity = GetActivity(WorkflowName, start);
            // EndActivity may be present but empty, meaning the workflow has no end activity, and
            // EndActivity is then null.
            if (!string.IsNullOrEmpty(end))
            {
                workflowObj.EndActivity = GetActivity(WorkflowName, end);
            }
            else
            {
                workflowObj.EndActivity = null;
            }
            return workflowObj;
        }

        /// <summary>
        /// This Method retrieves the Actions for a particular workflow, gives the relavent fields from the config.
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <param name="ActivityName"></param>
        /// <param name="ActionName"></param>
        /// <returns></returns>
        public static Action GetAction(string WorkflowName, string ActivityName, string ActionName)
        {
            XElement activityElement = GetActivityElement(WorkflowName,ActivityName);
            // Single throws InvalidOperationException when no action, or more than one action,
            // carries ActionName. The activity must also have an Actions element for this to work.
            XElement SingleAction = activityElement.Element("Actions").Elements("Action").Single(p => p.Attribute("Name").Value == ActionName);
            Action actionObj = new Action();
            actionObj.ActionName = SingleAction.Attribute("Name").Value;
            // ResultantAcitivity stays unset when the attribute is absent.
            if (SingleAction.Attribute("ResultantActivity") != null)
            {
                actionObj.ResultantAcitivity = SingleAction.Attribute("ResultantActivity").Value;
            }
            if(SingleAction.Attribute("ActionClass") != null)
            {
                // ActionClass is expected as "ClassName, AssemblyName". The class goes to
                // ActionClass and the assembly to ActionDll. If the class part is blank, both stay
                // unset; without an assembly part, ActionDll stays empty and no plug-in is loaded.
                string[] actionClassParts = SingleAction.Attribute("ActionClass").Value.Split(',');
                if(!string.IsNullOrEmpty(actionClassParts[0].Trim()))
                {
                    actionObj.ActionDll = actionClassParts.Length > 1 ? actionClassParts[1].Trim() : string.Empty;
                    actionObj.ActionClass = actionClassParts[0].Trim();
                }
            }
            if (SingleAction.Attribute("RoutingRule") != null)
            {
                // RoutingRuleName stays unset when the attribute is absent and otherwise holds its
                // text; GetRoutingRuleForTheAction treats unset and empty the same way.
                actionObj.RoutingRuleName = string.IsNullOrEmpty(SingleAction.Attribute("RoutingRule").Value) ? string.Empty : SingleAction.Attribute("RoutingRule").Value;
            }
            return actionObj;
        }

        /// <summary>
        /// This method returns the activity Object present in the WorkflowName
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <param name="ActivityName"></param>
        /// <returns></returns>
        public static Activity GetActivity(string WorkFlowName,string ActivityName)
        {
            // Fills the basic fields first, then attaches every action of the activity and its
            // mail action name.
            XElement activityElement = GetActivityElement(WorkFlowName,ActivityName);
            Activity ActivityObj = GetAcitvityFromConfiguration(activityElement);
            ActivityObj.Actions = GetActionsForActivity(WorkFlowName,ActivityName);
            // The mail action is looked up by the activity's State rather than its name, so it
            // comes from whichever activity has that state. Two activities sharing one state make
            // that lookup throw.
            ActivityObj.EmailAction = GetEmailActionForActivity(WorkFlowName,ActivityObj.State);
            return ActivityObj;
        }

        /// <summary>
        /// Returns the Activites for the workflow, activities retrieved only retrived with required fields.
        /// </summary>
        /// <param name="WorkFlowName"></param>
        /// <returns></returns>
        private static List<Activity> GetActivitiesForWorflow(string WorkFlowName)
        {
            XElement workflowElement = GetWorkflowElement(WorkFlowName);
            // Requires an Activities element; the resulting list follows document order.
            IEnumerable<XElement> AcitivitesForThisWorfklow = workflowElement.Element("Activities").Elements("Activity");
            List<Activity> activities = new List<Activity>();
            foreach (XElement Eachactivity in AcitivitesForThisWorfklow)
            {
                // Each activity is found again by name through GetActivity, so every Activity
                // element needs a Name that no other activity uses.
                activities.Add(GetActivity(WorkFlowName, Eachactivity.Attribute("Name").Value));
            }
            return activities;
        }

        /// <summary>
        /// Loads the Workflow configuration
        /// </summary>
        /// <returns></returns>
        private static XDocument LoadConfigurationDocument()
        {
            XDocument cachedXDoc = (XDocument)HttpRuntime.Cache.Get("WorkflowConfigurationFile");
            if (cachedXDoc == null)
            {
                string configFolder = CruxConfigurationManager.GetConfigurationFolderName();
                string xmlPath = HttpContext.Current.Server.MapPath("~/" + configFolder + "/workflows.xml");
                cachedXDoc = XDocument.Load(xmlPath);

                HttpRuntime.Cache.Add("WorkflowConfigurationFile", cachedXDoc, new System.Web.Caching.CacheDependency(xmlPath),
                    DateTime.Now.AddDays(7), TimeSpan.Zero, System.Web.Caching.CacheItemPriority.High, null);
            }

            return cachedXDoc;
        }

        /// <summary>
        /// Returns the List actions for the given activiyname
        /// </summary>
        /// <param name="WorkFlowName"></param>
        /// <param name="ActivityName"></param>
        /// <returns></returns>
        public static List<Action> GetActionsForActivity(string WorkFlowName, string ActivityName)
        {
            XElement activityElement = GetActivityElement(WorkFlowName,ActivityName);
            // Unlike GetAction, this method allows an activity without an Actions element and
            // returns an empty list for it.
            XElement actionsElement = activityElement.Element("Actions");
            IEnumerable<XElement> listOfActionElements = new List<XElement>();
            if (actionsElement != null)
            {
                listOfActionElements = actionsElement.Elements("Action");
            }
            List<Action> ListActionObj = new List<Action>();
            foreach (XElement EachAction in listOfActionElements)
            {
                // Each action is resolved again by name, so two actions with the same name make
                // GetAction throw.
                ListActionObj.Add(GetAction(WorkFlowName, ActivityName, EachAction.Attribute("Name").Value));
            }
            return ListActionObj;
        }

        /// <summary>
        /// Returns the email Action name that is associated with the state name.
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <param name="StateName"></param>
        /// <returns></returns>
        public static string GetEmailActionForActivity(string WorkflowName, string StateName)
        {
            // Returns the Name of the activity's MailAction child, or an empty string when it has
            // none. A state that no activity has throws from GetActivityElementFromState.
            XElement ActivityElement = GetActivityElementFromState(WorkflowName, StateName);
            if (ActivityElement != null && ActivityElement.Element("MailAction") != null)
            {
                return ActivityElement.Element("MailAction").Attribute("Name").Value;
            }
            return "";
        }

        /// <summary>
        /// Returns the activity element in the configuration
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <param name="ActivityName"></param>
        /// <returns></returns>
        private static XElement GetActivityElement(string WorkflowName, string ActivityName)
        {
            XElement workflowElement = GetWorkflowElement(WorkflowName);
            // SingleOrDefault gives null when nothing matches, which is handled below, but throws
            // InvalidOperationException for duplicate names. An Activity without a Name attribute
            // throws NullReferenceException inside the predicate.
            XElement singleActivity = workflowElement.Element("Activities").Elements("Activity").SingleOrDefault(p => p.Attribute("Name").Value == ActivityName);

            if (singleActivity == null)
            {
                throw CruxWorkflowExceptions.AcitivityNotFoundInWorkflowException;
            }
            return singleActivity;
        }

        /// <summary>
        /// returns the activity element in the activity by the state name passed.
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <returns></returns>
        private static XElement GetActivityElementFromState(string WorkflowName, string StateName)
        {
            XElement workflowElement = GetWorkflowElement(WorkflowName);
            // The State match is exact and case-sensitive, unlike the match in
            // GetRoutingRuleForTheActivity. Every Activity element needs a State attribute.
            XElement singleActivity = workflowElement.Element("Activities").Elements("Activity").SingleOrDefault(p => p.Attribute("State").Value == StateName);

            if (singleActivity == null)
            {
                throw CruxWorkflowExceptions.AcitivityNotFoundInWorkflowException;
            }
            return singleActivity;
        }

        /// <summary>
        /// Returns the Activity DTO from the activity element.
        /// </summary>
        /// <param name="AcivitiyConfigurationElement"></param>
        /// <returns></returns>
        private static Activity GetAcitvityFromConfiguration(XElement AcivitiyConfigurationElement)
        {
            string ActivityName = AcivitiyConfigurationElement.Attribute("Name").Value;
            // Climbs from Activity to Activities to Workflow to recover the workflow name, so the
            // element must sit in exactly that nesting.
            string WorkflowName = AcivitiyConfigurationElement.Parent.Parent.Attribute("Name").Value;
            string DefaultActionName = string.Empty;
            Activity activityObj = new Activity();
            if (AcivitiyConfigurationElement.Attribute("DefaultAction") != null)
            {
                DefaultActionName = AcivitiyConfigurationElement.Attribute("DefaultAction").Value;
                // The default action is resolved through GetAction, so DefaultAction must name an
                // action listed under this activity's Actions.
                activityObj.DefaultAction = GetAction(WorkflowName, ActivityName, DefaultActionName);
            }
            activityObj.ActivityName = ActivityName;
            if (AcivitiyConfigurationElement.Attribute("NextActivity") != null)
            {
                // NextActivity and PreviousActivity hold activity names only, not Activity
                // objects, and stay unset when absent.
                activityObj.NextActivity = AcivitiyConfigurationElement.Attribute("NextActivity").Value;
            }
            if (AcivitiyConfigurationElement.Attribute("PreviousActivity") != null)
            {
                activityObj.PreviousActivity = AcivitiyConfigurationElement.Attribute("PreviousActivity").Value;
            }
            // State is required, and GetActivity uses it afterwards to find the mail action.
            activityObj.State = AcivitiyConfigurationElement.Attribute("State").Value;

            return activityObj;

        }

        /// <summary>
        /// Returns the element which denotes the workflow in the configuration with a given name.
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <returns></returns>
        private static XElement GetWorkflowElement(string WorkflowName)
        {
            XDocument xConfigurationDocument = LoadConfigurationDocument(WorkflowName);

            // Elements on the document sees only the root, so the root must be a Workflow element
            // whose Name equals WorkflowName; for Leave.xml, the root needs Name="Leave". If not,
            // WorkflowConfigurationNotFoundException is thrown.
            XElement workflowElement = xConfigurationDocument.Elements("Workflow").SingleOrDefault(Element => Element.Attribute("Name").Value == WorkflowName);
            if (workflowElement == null)
            {
                throw CruxWorkflowExceptions.WorkflowConfigurationNotFoundException;
            }
            return workflowElement;
        }

        /// <summary>
        /// Returns the set of Conditions for the Given Action in the Given Activity
        /// </summary>
        /// <param name="WorkflowName"></param>
        /// <param name="ActivityName"></param>
        /// <param name="ActionName"></param>
        /// <returns></returns>
        public static List<com.velberel.crux.web.wrokflows.Condition> GetConditions(string WorkflowName, string ActivityName, string ActionName)
        {
            XElement activityElement = GetActivityElement(WorkflowName, ActivityName);
            // Condition elements are collected at any depth under Conditions, and SubCondition
            // elements at any depth under each Condition. Every attribute read here is optional;
            // absent and empty both become string.Empty.
            XElement SingleAction = activityElement.Element("Actions").Elements("Action").SingleOrDefault(p => p.Attribute("Name").Value == ActionName);
            return SingleAction.Elements("Conditions").Descendants("Condition").Select(c => new com.velberel.crux.web.wrokflows.Condition
            {
                ResultantActivity = c.Attribute("ResultantActivity") == null ? string.Empty : String.IsNullOrEmpty(c.Attribute("ResultantActivity").Value) ? string.Empty : c.Attribute("ResultantActivity").Value,
                ActionClass = c.Attribute("ActionClass") == null ? string.Empty : String.IsNullOrEmpty(c.Attribute("ActionClass").Value) ? string.Empty : c.Attribute("ActionClass").Value,
                SubConditions = c.Descendants("SubCondition").Select(sc => new com.velberel.crux.web.wrokflows.SubCondition
                {
                    AttributeName = sc.Attribute("AttributeName") == null ? string.Empty : String.IsNullOrEmpty(sc.Attribute("AttributeName").Value) ? string.Empty : sc.Attribute("AttributeName").Value,
                    ConditionKey = sc.Attribute("ConditionKey") == null ? string.Empty : String.IsNullOrEmpty(sc.Attribute("ConditionKey").Value) ? string.Empty : sc.Attribute("ConditionKey").Value,
                    DataType = sc.Attribute("DataType") == null ? string.Empty : String.IsNullOrEmpty(sc.Attribute("DataType").Value) ? string.Empty : sc.Attribute("DataType").Value,
                    Value1 = sc.Attribute("Value1") == null ? string.Empty : String.IsNullOrEmpty(sc.Attribute("Value1").Value) ? string.Empty : sc.Attribute("Value1").Value,
                    Value2 = sc.Attribute("Value2") == null ? string.Empty : String.IsNullOrEmpty(sc.Attribute("Value2").Value) ? string.Empty : sc.Attribute("Value2").Value
                }).ToList()
            }).ToList();
        }

        public static RoutingRule GetRoutingRuleForTheAction(string workflowName, string activityName, string actionName)
        {
            // Reuses GetAction, so the action must appear exactly once in the activity.
            Action action = GetAction(workflowName, activityName, actionName);
            RoutingRule routingRule = null;

            // An action with no routing rule gets an empty RoutingRule instead of null.
            if (string.IsNullOrEmpty(action.RoutingRuleName))
            {
                return new RoutingRule();
            }

            XElement routingRuleElement = GetRoutingRuleElement(workflowName, action.RoutingRuleName);
            // Only the Rule's direct Condition children become routing conditions; Condition
            // elements under Override are read separately below. Each Condition needs a Type, and
            // each Role needs a Name. Each State under UserStates needs Name, Order and
            // PickLastRequestInitiator. Order "2" converts to 2, non-numeric text throws
            // FormatException, and PickLastRequestInitiator takes true or false.
            List<RoutingCondition> routingConditions = routingRuleElement.Elements("Condition").Select(
                cond => new RoutingCondition
                {
                    ConditionTye = cond.Attribute("Type").Value,
                    Roles = cond.Descendants("Roles").Elements("Role").Select(a => a.Attribute("Name").Value).ToList(),
                    UserStates = cond.Descendants("UserStates").Elements("State").Select(a => new UserStateInfo { StateName = a.Attribute("Name").Value, Order = Convert.ToInt32(a.Attribute("Order").Value), 
                        PickLastRequestInitiator=Convert.ToBoolean(a.Attribute("PickLastRequestInitiator").Value) }).ToList(),
                    WorkflowStates = cond.Descendants("WorkflowStates").Elements("State").Select(a => a.Attribute("Name").Value).ToList()
                }).ToList();

            // The Rule must contain an Override element. Descendants gathers Condition elements at
            // any depth beneath it, and each is mapped the same way as the routing conditions.
            List<RoutingCondition> overrideConditions = routingRuleElement.Element("Override").Descendants("Condition").Select(
                cond => new RoutingCondition
                {
                    ConditionTye = cond.Attribute("Type").Value,
                    Roles = cond.Descendants("Roles").Elements("Role").Select(a => a.Attribute("Name").Value).ToList(),
                    UserStates = cond.Descendants("UserStates").Elements("State").Select(a => new UserStateInfo { StateName = a.Attribute("Name").Value, Order = Convert.ToInt32(a.Attribute("Order").Value), 
                        PickLastRequestInitiator=Convert.ToBoolean(a.Attribute("PickLastRequestInitiator").Value) }).ToList(),
                    WorkflowStates = cond.Descendants("WorkflowStates").Elements("State").Select(a => a.Attribute("Name").Value).ToList()
                }).ToList();

            routingRule = new RoutingRule
            {
                RuleName = action.RoutingRuleName,
                RoutingConditions = routingConditions,
                OverrideConditions = overrideConditions
            };

            return routingRule ?? new RoutingRule();
        }

        /// <summary>
        /// Builds the routing rule named on the activity itself rather than on an action, and only
        /// when stateName matches the activity's State.
        /// </summary>
        public static RoutingRule GetRoutingRuleForTheActivity(string workflowName, string activityName, string stateName)
        {
            XElement activityElement = GetActivityElement(workflowName, activityName);
            RoutingRule routingRule = null;
            // Applying ToLower to both sides makes the match case-insensitive, so State Approved
            // matches stateName APPROVED. A mismatch skips the block and returns an empty
            // RoutingRule.
            if (activityElement.Attribute("State").Value.ToLower().Equals(stateName.ToLower()))
            {
                // An absent or empty RoutingRule attribute gives an empty name, which returns an
                // empty RoutingRule.
                string routingRuleName = activityElement.Attribute("RoutingRule") == null ? string.Empty : string.IsNullOrEmpty(activityElement.Attribute("RoutingRule").Value) ? string.Empty : activityElement.Attribute("RoutingRule").Value;
                if (string.IsNullOrEmpty(routingRuleName))
                {
                    return new RoutingRule();
                }

                XElement routingRuleElement = GetRoutingRuleElement(workflowName, routingRuleName);
                // Parsed by the same rules as in GetRoutingRuleForTheAction, including the
                // required Override element.
                List<RoutingCondition> routingConditions = routingRuleElement.Elements("Condition").Select(
                    cond => new RoutingCondition
                    {
                        ConditionTye = cond.Attribute("Type").Value,
                        Roles = cond.Descendants("Roles").Elements("Role").Select(a => a.Attribute("Name").Value).ToList(),
                        UserStates = cond.Descendants("UserStates").Elements("State").Select(a => new UserStateInfo { StateName = a.Attribute("Name").Value, Order = Convert.ToInt32(a.Attribute("Order").Value), 
                            PickLastRequestInitiator=Convert.ToBoolean(a.Attribute("PickLastRequestInitiator").Value) }).ToList(),
                        WorkflowStates = cond.Descendants("WorkflowStates").Elements("State").Select(a => a.Attribute("Name").Value).ToList()
                    }).ToList();

                List<RoutingCondition> overrideConditions = routingRuleElement.Element("Override").Descendants("Condition").Select(
                    cond => new RoutingCondition
                    {
                        ConditionTye = cond.Attribute("Type").Value,
                        Roles = cond.Descendants("Roles").Elements("Role").Select(a => a.Attribute("Name").Value).ToList(),
                        UserStates = cond.Descendants("UserStates").Elements("State").Select(a => new UserStateInfo { StateName = a.Attribute("Name").Value, Order = Convert.ToInt32(a.Attribute("Order").Value), 
                            PickLastRequestInitiator=Convert.ToBoolean(a.Attribute("PickLastRequestInitiator").Value) }).ToList(),
                        WorkflowStates = cond.Descendants("WorkflowStates").Elements("State").Select(a => a.Attribute("Name").Value).ToList()
                    }).ToList();

                routingRule = new RoutingRule
                {
                    RuleName = routingRuleName,
                    RoutingConditions = routingConditions,
                    OverrideConditions = overrideConditions
                };
            }
            return routingRule ?? new RoutingRule();
        }

        private static XElement GetRoutingRuleElement(string WorkflowName, string routingRuleName)
        {
            XElement workflowElement = GetWorkflowElement(WorkflowName);
            // Requires a RoutingRules element, and rules are matched on their exact Name.
            // Duplicate names make SingleOrDefault throw, and no match throws
            // RuleNotFoundInWorkflowException.
            XElement singleRule = workflowElement.Element("RoutingRules").Elements("Rule").SingleOrDefault(p => p.Attribute("Name").Value == routingRuleName);

            if (singleRule == null)
            {
                throw CruxWorkflowExceptions.RuleNotFoundInWorkflowException;
            }
            return singleRule;
        }

    }
}
