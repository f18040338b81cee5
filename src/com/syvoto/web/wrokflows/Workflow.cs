/*
 * Holds a workflow definition as plain get/set properties: its name, type, start and end
 * activities, the list of activities and a notifications flag. No property validates or derives
 * anything.
 */
using System.Collections.Generic;

namespace com.syvoto.web.wrokflows
{
    public class Workflow
    {
        #region Private Members        
        /// <summary>
        /// WorkflowName starts as an empty string but WorkflowType starts as null, so code reading
        /// both must allow for null only on the type.
        /// </summary>
        private string _WorkflowName = "";
        private string _WorkflowType;
        /// <summary>
        /// Start and end activities begin as new Activity objects, so they are non-null until a
        /// caller assigns null.
        /// </summary>
        private Activity _StartActivity = new Activity();
        private Activity _EndActivity = new Activity();
        /// <summary>
        /// The getter returns this same list, so adding to Activites changes the workflow itself.
        /// The setter replaces the whole list reference.
        /// </summary>
        private List<Activity> _Activites = new List<Activity>();
        private bool _WorkflowNotificationsOn = false;       
        #endregion Private Members

        #region Public Members

        public string WorkflowName
        {
            get { return _WorkflowName; }
            set { _WorkflowName = value; }
        }

        public string WorkflowType
        {
            get { return _WorkflowType; }
            set { _WorkflowType = value; }
        }

        public Activity StartActivity
        {
            get { return _StartActivity; }
            set { _StartActivity = value; }
        }

        public Activity EndActivity
        {
            get { return _EndActivity; }
            set { _EndActivity = value; }
        }

        public List<Activity> Activites
        {
            get { return _Activites; }
            set { _Activites = value; }
        }

        public bool WorkflowNotificationsOn
        {
            get { return _WorkflowNotificationsOn; }
            set { _WorkflowNotificationsOn = value; }
        }

        #endregion Public Members
    }
}
