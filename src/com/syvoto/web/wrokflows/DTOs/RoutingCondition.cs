using System.Collections.Generic;

namespace com.syvoto.web.wrokflows.DTOs
{
    /// <summary>
    /// One condition of a routing rule: its type (and, or, order), the roles, the workflow states
    /// and the user states it checks.
    /// </summary>
    public class RoutingCondition
    {
        public string ConditionTye { get; set; }

        public List<string> Roles { get; set; }

        public List<UserStateInfo> UserStates { get; set; }

        public List<string> WorkflowStates { get; set; }
    }
}
