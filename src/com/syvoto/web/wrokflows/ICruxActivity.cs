using System;
using com.syvoto.web.wrokflows.DTOs;

namespace com.syvoto.web.wrokflows
{
    /// <summary>
    /// Any Crux Activity Should Implement This
    /// </summary>
    public interface ICruxActivity
    {
        /// <summary>
        /// Called with the caller's business data, the fired action name and the instance id.
        /// </summary>
        void Action(object BusinessObjectData,string ActionName, int WorkflowInstanceId);
    }
}
