/*
 * Defines the workflow's error objects. A static holder keeps three ready-made exceptions for a
 * missing configuration, activity or rule. A separate exception type carries a caller-supplied
 * text.
 */
using System;

namespace com.syvoto.web.wrokflows
{
    public static class CruxWorkflowExceptions
    {
        public static Exception WorkflowConfigurationNotFoundException = new Exception("Workflow Configuration Not Found In Workflow Configuration File.");
        public static Exception AcitivityNotFoundInWorkflowException = new Exception("Activity Cannot Be Found In The Specified Workflow.");
        public static Exception RuleNotFoundInWorkflowException = new Exception("Rule Cannot Be Found In The Specified Workflow.");
    }

    public class WorkflowNotificationException : Exception
    {
        private readonly string _expText;

        public WorkflowNotificationException(string errMsg)
        {
            _expText = errMsg;
        }

        /// <summary>
        /// The base constructor never receives the text, so Message and ToString both return the
        /// stored string alone, without type name or stack trace.
        /// </summary>
        public override string Message
        {
            get { return _expText; }
        }

        public override string ToString()
        {
            return _expText;
        }
    }
}
