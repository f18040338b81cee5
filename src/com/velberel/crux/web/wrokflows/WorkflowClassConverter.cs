/*
 * Builds WorkflowInstanceInformation objects from either a live WorkflowInstance or a
 * WorkflowInstanceAuditTrail entry by copying the same ten fields, so callers can treat both
 * sources in one shape. The two static methods share no state and can be called in any order.
 */
using com.syvoto.web.wrokflows.DTOs;
using com.syvoto.web.wrokflows;

namespace com.velberel.crux.web.wrokflows
{
    public class WorkflowClassConverter
    {
        // copy from workflow instance to workflow instance info
        public static WorkflowInstanceInformation CopyWorkflowInstanceToWorkflowInstanceInformation(WorkflowInstance workflowInstance)
        {
            // Each call returns a new object. If workflowInstance is null, reading its first
            // property throws NullReferenceException. The source's Attributes goes into the
            // singular Attribute property.
            return new WorkflowInstanceInformation()
            {
                WorkflowInstanceId = workflowInstance.WorkflowInstanceId,
                WorkflowName = workflowInstance.WorkflowName,
                WorkflowType = workflowInstance.WorkflowType,
                Comments = workflowInstance.Comments,
                StateName = workflowInstance.StateName,
                ActivityName = workflowInstance.ActivityName,
                LastModifiedBy = workflowInstance.LastModifiedBy,
                LastModifiedOn = workflowInstance.LastModifiedOn,
                ActionName = workflowInstance.ActionName,
                Attribute = workflowInstance.Attributes
            };
        }
        // copy from workflow instance auditing info to workflow instance info
        public static WorkflowInstanceInformation CopyWorkflowInstanceAuditTrailToWorkflowInstanceInformation(WorkflowInstanceAuditTrail auditTrail)
        {
            // Uses the same field mapping as the instance copy above, so a field added to
            // WorkflowInstanceInformation must be set in both methods for their results to match.
            return new WorkflowInstanceInformation()
            {
                WorkflowInstanceId = auditTrail.WorkflowInstanceId,
                WorkflowName = auditTrail.WorkflowName,
                WorkflowType = auditTrail.WorkflowType,
                Comments = auditTrail.Comments,
                StateName = auditTrail.StateName,
                ActivityName = auditTrail.ActivityName,
                LastModifiedBy = auditTrail.LastModifiedBy,
                LastModifiedOn = auditTrail.LastModifiedOn,
                ActionName = auditTrail.ActionName,
                Attribute = auditTrail.Attributes
            };
        }
    }
}
