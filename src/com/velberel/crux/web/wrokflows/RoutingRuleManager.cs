using System;
using System.Collections.Generic;
using System.Linq;
using com.syvoto.web.wrokflows;
using com.syvoto.web.wrokflows.DTOs;

namespace com.velberel.crux.web.wrokflows
{
    /// <summary>
    /// This is the main class for all the wrokflow tasks
    /// </summary>
    public class RoutingRuleManager
    {
        /// <summary>
        /// Returns the keys of userRoles whose user passes the routing rule for the instance's
        /// current activity and state. Each value is a comma-separated role list, split without
        /// trimming, so "a, b" yields the role " b" and will not match "b".
        /// </summary>
        public List<string> GetUsersInRoutingRuleRoles(int workflowInstanceId, Dictionary<string, string> userRoles)
        {
            // get the workflow information
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(workflowInstanceId);
            // get the routing information
            RoutingRule rule = ConfigParser.GetRoutingRuleForTheActivity(workflowInstance.WorkflowName, workflowInstance.ActivityName, workflowInstance.StateName);
            // The rule must carry the instance id, because the condition checks look up the
            // current state and audit trail through it.
            rule.WorkflowInstanceId = workflowInstanceId;

            // filter the users according to the routing rules
            return userRoles.Select(userRole => new {
                userRole,
                isUserInRoutingRuleRole = GetRoutingRuleValue(rule, userRole.Key, userRole.Value.Split(',').ToList())
            }).Where(a => a.isUserInRoutingRuleRole).Select(a => a.userRole.Key).ToList();

        }

        /// <summary>
        /// Get the routing rule as given in the config file against the current activity
        /// for the given workflow instance
        /// </summary>
        /// <param name="workflowInstanceId"></param>
        /// <returns></returns>
        public RoutingRule GetRoutingRuleForTheActivity(int workflowInstanceId)
        {
            //Get the routing rules from the config file
            // set the workflow instance on the object and return the object
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(workflowInstanceId);
            // The rule is looked up by workflow, activity and current state name.
            RoutingRule routingRule = ConfigParser.GetRoutingRuleForTheActivity(workflowInstance.WorkflowName, workflowInstance.ActivityName, workflowInstance.StateName);
            routingRule.WorkflowInstanceId = workflowInstanceId;
            return routingRule;
        }
        /// <summary>
        /// Gets the routing rule with Actionname from configuration information.
        /// </summary>
        /// <param name="workflowInstanceId">The workflow instance id.</param>
        /// <param name="actionName">Name of the action.</param>
        /// <returns>An instance of routing rule with action name from config information</returns>
        public RoutingRule GetRoutingRuleForTheAction(int workflowInstanceId, string actionName)
        {
            //Get the routing rules from the config file
            // set the workflow instance on the object and return the object
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(workflowInstanceId);
            // Unlike the activity lookup, this one keys on the action name instead of the state
            // name.
            RoutingRule routingRule = ConfigParser.GetRoutingRuleForTheAction(workflowInstance.WorkflowName, workflowInstance.ActivityName, actionName);
            routingRule.WorkflowInstanceId = workflowInstanceId;
            return routingRule;
        }
        public bool GetRoutingRuleValueForTheActivity(int workflowInstanceId, string user, List<string> roles)
        {
            RoutingRule rule = GetRoutingRuleForTheActivity(workflowInstanceId);
            return GetRoutingRuleValue(rule, user, roles);
        }
        public bool GetRoutingRuleValueForTheAction(int workflowInstanceId, string user, List<string> roles, string actionName)
        {
            RoutingRule rule = GetRoutingRuleForTheAction(workflowInstanceId, actionName);
            return GetRoutingRuleValue(rule, user, roles);
        }
        public bool GetRoutingValue(RoutingRule routingRule, string user, List<string> roles)
        {
            return GetRoutingRuleValue(routingRule, user, roles);
        }
        /// <summary>
        /// Override conditions are tested first, and any one that holds excludes the user even if a
        /// normal condition would admit them. A rule with no name admits every user.
        /// </summary>
        private bool GetRoutingRuleValue(RoutingRule routingRule, string user, List<string> roles)
        {
            if (string.IsNullOrEmpty(routingRule.RuleName))
            {
                return true;
            }
            #region override condition
            //Get the overrid or value
            bool overrideAndValue = GetRoutingOverrideAndValue(routingRule, user, roles);
            bool overrideOrValue = GetRoutingOverrideOrValue(routingRule, user, roles);
            bool overrideOrderValue = GetRoutingOverrideOrderValue(routingRule, user, roles);
            /*
           * If override condition is applicable, the user is not in routing rule
           * */
            if (overrideAndValue)
            {
                return false;
            }
            if (overrideOrValue)
            {
                return false;
            }
            if (overrideOrderValue)
            {
                return false;
            }
            #endregion
            #region normal condition
            //Get the and value
            bool andValue = GetRoutingAndValue(routingRule, roles, user);
            //Get the or value
            bool orValue = GetRoutingOrValue(routingRule, roles, user);
            //Get the order value
            bool orderValue = GetRoutingOrderValue(routingRule, roles, user);

            /*
             * This OR is present here because the users of one state or the people who have to execute
             * one action dont have to be one role
             * It could very well be that the people are on the basis of userId
             * */
            if (andValue)
            {
                return true;
            }
            if (orValue)
            {
                return true;
            }
            if (orderValue)
            {
                return true;
            }
            #endregion
            return false;
        }
        private bool GetRoutingAndValue(RoutingRule routingRule, List<string> roles, string user)
        {
            //Get the and rule from RoutingRule
            RoutingCondition andRoutingCondition = routingRule.RoutingConditions.Where(r => r.ConditionTye.ToLower().Equals("and")).FirstOrDefault();
            if (andRoutingCondition == null)
            {
                return false;
            }
            bool andResult = true;
            bool roleMatched = true;
            // for each of the roles if any one does not match the whole is false
            foreach (var routingRole in andRoutingCondition.Roles)
            {
                if (!roles.Contains(routingRole))
                {
                    roleMatched = false;
                    break;
                }
            }
            if (!roleMatched)
            {
                return false;
            }
            // find the state that the workflow instance is currently on
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(routingRule.WorkflowInstanceId);
            bool stateMatched = false;
            string currentState = workflowInstance.StateName;
            // if current state is present in any of the required states having the and condition -ok
            if (andRoutingCondition.WorkflowStates.Contains(currentState))
            {
                stateMatched = true;
            }
            if (stateMatched)
            {
                return true;
            }
            bool userStateMatched = true;
            // this list has all the workflow audit trail entries till now
            var workflowAuditTrails = workflowManager.GetWorkflowInstanceAuditTrails(routingRule.WorkflowInstanceId).Select(w => new { w.StateName, w.LastModifiedBy }).ToList();
            // Every audit entry must have this state name and this user, so one entry by another
            // user or in another state fails the condition. An empty trail, or no user states,
            // leaves it true.
            foreach (var userState in andRoutingCondition.UserStates)
            {
                // each of the worklfow auditrail entries must match the state and the user
                // if one does not, the rule fails
                foreach (var audItem in workflowAuditTrails)
                {
                    if (!audItem.StateName.Equals(userState.StateName) || !audItem.LastModifiedBy.Equals(user))
                    {
                        userStateMatched = false;
                        break;
                    }
                }
            }
            if (!userStateMatched)
            {
                return false;
            }
            return andResult;
        }

        private bool GetRoutingOrValue(RoutingRule routingRule, List<string> roles, string user)
        {
            //Get the or rule from RoutingRule
            RoutingCondition orRoutingCondition = routingRule.RoutingConditions.Where(r => r.ConditionTye.ToLower().Equals("or")).FirstOrDefault();
            if (orRoutingCondition == null)
            {
                return false;
            }
            bool roleMatched = false;
            // if any one of the roles match the or condition
            foreach (var routingRole in orRoutingCondition.Roles)
            {
                if (roles.Contains(routingRole))
                {
                    roleMatched = true;
                    break;
                }
            }
            // find the current state that the workflow instance is on
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(routingRule.WorkflowInstanceId);
            bool stateMatched = false;
            string currentState = workflowInstance.StateName;
            // if current state is present in any of the required states having the or condition -ok
            if (orRoutingCondition.WorkflowStates.Contains(currentState))
            {
                stateMatched = true;
            }
            bool userStateMatched = false;
            // this list has all the workflow audit trail entries till now
            var workflowAuditTrails = workflowManager.GetWorkflowInstanceAuditTrails(routingRule.WorkflowInstanceId).Select(w => new { w.StateName, w.LastModifiedBy }).ToList();
            // Holds if any audit entry pairs a configured state with this user.
            foreach (var userState in orRoutingCondition.UserStates)
            {
                // for each of the states and users, we should find a matching user and state in worklfow auditrail entries
                // if it is found, the rule passes
                foreach (var audItem in workflowAuditTrails)
                {
                    if (audItem.StateName.Equals(userState.StateName) && audItem.LastModifiedBy.Equals(user))
                    {
                        userStateMatched = true;
                        break;
                    }
                }
            }
            return (roleMatched || stateMatched || userStateMatched) ? true : false;
        }
        private bool GetRoutingOrderValue(RoutingRule routingRule, List<string> roles, string user)
        {
            //Get the order rule from RoutingRule
            RoutingCondition orderRoutingCondition = routingRule.RoutingConditions.Where(r => r.ConditionTye.ToLower().Equals("order")).FirstOrDefault();
            if (orderRoutingCondition == null)
            {
                return false;
            }
            bool orderResult = false;
            // this list has all the workflow audit trail entries till now
            var workflowAuditTrail = new WorkflowManager().GetWorkflowInstanceAuditTrails(routingRule.WorkflowInstanceId).Select(w => new { w.StateName, w.LastModifiedBy }).ToList();
            //Reverse the order of states
            orderRoutingCondition.UserStates.Reverse();
            foreach (var userState in orderRoutingCondition.UserStates)
            {
                // Any audit entry with a configured state by this user passes, regardless of where
                // it falls in the trail.
                foreach (var audItem in workflowAuditTrail)
                {
                    // if it is found, the rule passes
                    if (audItem.StateName.Equals(userState.StateName) && audItem.LastModifiedBy.Equals(user))
                    {
                        orderResult = true;
                        break;
                    }
                }
            }

            return orderResult;
        }
        /// <summary>
        /// Get the value of the override and rule condition for the given state
        /// </summary>
        /// <param name="routingRule"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool GetRoutingOverrideAndValue(RoutingRule routingRule, string user, List<string> roles)
        {
            //Get the and rule from RoutingRule
            RoutingCondition andRoutingCondition = routingRule.OverrideConditions.Where(r => r.ConditionTye.ToLower().Equals("and")).FirstOrDefault();
            if (andRoutingCondition == null)
            {
                return false;
            }
            bool andResult = true;
            bool roleMatched = true;
            // for each of the roles if any one does not match the whole is false
            foreach (var routingRole in andRoutingCondition.Roles)
            {
                if (!roles.Contains(routingRole))
                {
                    roleMatched = false;
                    break;
                }
            }
            if (!roleMatched)
            {
                return false;
            }
            // find the state that the workflow instance is currently on
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(routingRule.WorkflowInstanceId);
            bool stateMatched = false;
            string currentState = workflowInstance.StateName;
            // if current state is present in any of the required states having the and condition -ok
            if (andRoutingCondition.WorkflowStates.Contains(currentState))
            {
                stateMatched = true;
            }
            if (stateMatched)
            {
                return true;
            }
            bool userStateMatched = true;
            // this list has all the workflow audit trail entries till now
            var workflowAuditTrails = workflowManager.GetWorkflowInstanceAuditTrails(routingRule.WorkflowInstanceId).Select(w => new { w.StateName, w.LastModifiedBy }).ToList();
            foreach (var userState in andRoutingCondition.UserStates)
            {
                // each of the worklfow auditrail entries must match the state and the user
                // if one does not, the rule fails
                foreach (var audItem in workflowAuditTrails)
                {
                    if (!audItem.StateName.Equals(userState.StateName) || !audItem.LastModifiedBy.Equals(user))
                    {
                        userStateMatched = false;
                        break;
                    }
                }
            }
            if (!userStateMatched)
            {
                return false;
            }
            return andResult;
        }
        /// <summary>
        /// Gets the value of OverrideOr condition for the current activity
        /// </summary>
        /// <param name="routingRule"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool GetRoutingOverrideOrValue(RoutingRule routingRule, string user, List<string> roles)
        {
            //Get the or rule from OverrideCondition
            RoutingCondition orRoutingCondition = routingRule.OverrideConditions.Where(r => r.ConditionTye.ToLower().Equals("or")).FirstOrDefault();
            if (orRoutingCondition == null)
            {
                return false;
            }
            bool roleMatched = false;
            // if any one of the roles match the or condition
            foreach (var routingRole in orRoutingCondition.Roles)
            {
                if (roles.Contains(routingRole))
                {
                    roleMatched = true;
                    break;
                }
            }
            // find the current state that the workflow instance is on
            WorkflowManager workflowManager = new WorkflowManager();
            WorkflowInstanceInformation workflowInstance = workflowManager.GetWorkflowInstance(routingRule.WorkflowInstanceId);
            bool stateMatched = false;
            string currentState = workflowInstance.StateName;
            // if current state is present in any of the required states having the or condition -ok
            if (orRoutingCondition.WorkflowStates.Contains(currentState))
            {
                stateMatched = true;
            }
            bool userStateMatched = false;
            // this list has all the workflow audit trail entries till now
            var workflowAuditTrails = workflowManager.GetWorkflowInstanceAuditTrails(routingRule.WorkflowInstanceId).Select(w => new { w.StateName, w.LastModifiedBy }).ToList();
            foreach (var userState in orRoutingCondition.UserStates)
            {
                // for each of the states and users, we should find a matching user and state in worklfow auditrail entries
                // if it is found, the rule passes
                foreach (var audItem in workflowAuditTrails)
                {
                    if (audItem.StateName.Equals(userState.StateName) && audItem.LastModifiedBy.Equals(user))
                    {
                        userStateMatched = true;
                        break;
                    }
                }
            }
            return (roleMatched || stateMatched || userStateMatched) ? true : false;
        }
        /// <summary>
        /// Gives the last value of the override &  order condition
        /// </summary>
        /// <param name="routingRule"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        private bool GetRoutingOverrideOrderValue(RoutingRule routingRule, string user, List<string> roles)
        {
            //Get the order rule from RoutingRule
            RoutingCondition orderRoutingCondition = routingRule.OverrideConditions.Where(r => r.ConditionTye.ToLower().Equals("order")).FirstOrDefault();
            if (orderRoutingCondition == null)
            {
                return false;
            }
            bool orderResult = false;
            // this list has all the workflow audit trail entries till now
            var workflowAuditTrail = new WorkflowManager().GetWorkflowInstanceAuditTrails(routingRule.WorkflowInstanceId).Select(w => new { w.StateName, w.LastModifiedBy }).ToList();
            // match the last entry of the audit trail and see if its user name matches with the current user
            var workflowTransition = workflowAuditTrail.Select(s => new { s.StateName, s.LastModifiedBy }).LastOrDefault();
            if (workflowTransition != null)
            {
                //Reverse the order of states
                orderRoutingCondition.UserStates.Reverse();
                foreach (var userState in orderRoutingCondition.UserStates)
                {
                    // if it is found, the rule passes
                    if (workflowTransition.StateName.Equals(userState.StateName) && workflowTransition.LastModifiedBy.Equals(user) && userState.PickLastRequestInitiator)
                    {
                        orderResult = true;
                        break;
                    }
                }
            }

            return orderResult;
        }
    }
}
