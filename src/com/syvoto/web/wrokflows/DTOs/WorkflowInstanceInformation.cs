/*
 * Snapshot of a workflow instance: its id, the workflow, type, state, activity and action names,
 * comments, last-modification data and an email notification string, each behind a get/set
 * property that stores the value unchanged.
 */
using System;

namespace com.syvoto.web.wrokflows.DTOs
{
    public class WorkflowInstanceInformation
    {
        private int _WorkflowInstanceId;

        public int WorkflowInstanceId
        {
            get { return _WorkflowInstanceId; }
            set { _WorkflowInstanceId = value; }
        }

        /// <summary>
        /// Starts as an empty string rather than null, as do the comments, state, activity and
        /// last-modified-by fields; the setter still accepts null, so a caller can replace the
        /// default with null.
        /// </summary>
        private string _WorkflowName = "";

        public string WorkflowName
        {
            get { return _WorkflowName; }
            set { _WorkflowName = value; }
        }

        /// <summary>
        /// Unlike the empty-string fields, this field and the action, attribute and email
        /// notification values start as null.
        /// </summary>
        private string _WorkflowType;

        public string WorkflowType
        {
            get { return _WorkflowType; }
            set { _WorkflowType = value; }
        }

        private string _Comments = "";

        public string Comments
        {
            get { return _Comments; }
            set { _Comments = value; }
        }

        private string _StateName = "";

        public string StateName
        {
            get { return _StateName; }
            set { _StateName = value; }
        }

        private string _ActivityName = "";

        public string ActivityName
        {
            get { return _ActivityName; }
            set { _ActivityName = value; }
        }

        private string _LastModifiedBy = "";

        public string LastModifiedBy
        {
            get { return _LastModifiedBy; }
            set { _LastModifiedBy = value; }
        }

        /// <summary>
        /// Left unset, this holds default(DateTime), which is DateTime.MinValue, not the current
        /// time.
        /// </summary>
        private DateTime _LastModifiedOn;

        public DateTime LastModifiedOn
        {
            get { return _LastModifiedOn; }
            set { _LastModifiedOn = value; }
        }

        public string Attribute { get; set; }

        private string _ActionName;

        public string ActionName
        {
            get { return _ActionName; }
            set { _ActionName = value; }
        }

        private string _CurrentStepEmailNotification;

        public string CurrentStepEmailNotification
        {
            get { return _CurrentStepEmailNotification; }
            set { _CurrentStepEmailNotification = value; }
        }
    }
}
