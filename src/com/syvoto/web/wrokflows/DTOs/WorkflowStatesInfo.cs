/*
 * Lists the state names of one workflow; States stays null until assigned.
 */
using System.Collections.Generic;

namespace com.syvoto.web.wrokflows.DTOs
{
    public class WorkflowStatesInfo
    {
        public string WorkflowName { get; set; }

        public List<string> States { get; set; }
    }
}
