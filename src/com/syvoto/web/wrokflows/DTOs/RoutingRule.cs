/*
 * Names a routing rule for a workflow instance with two condition lists, both null until assigned.
 */
using System.Collections.Generic;

namespace com.syvoto.web.wrokflows.DTOs
{
    public class RoutingRule
    {
        public int WorkflowInstanceId { get; set; }

        public string RuleName { get; set; }

        public List<RoutingCondition> RoutingConditions { get; set; }

        public List<RoutingCondition> OverrideConditions { get; set; }

    }
}
