/*
 * Plain in-memory holders describe a graph of workflow steps. An Activity names its neighbours
 * through the NextActivity and PreviousActivity strings, and it owns a list of Actions plus one
 * default Action. Each Action names the activity it leads to, a DLL, a class and a routing rule.
 * All links between these objects are plain strings that whatever reads them must match; no code
 * in this file resolves or checks them.
 */
using System;
using System.Collections.Generic;

namespace com.syvoto.web.wrokflows
{
    public class Action
    {
        /// <summary>
        /// The string fields start as empty strings rather than null, so reading one before it is
        /// set gives "" instead of null.
        /// </summary>
        private string _ActionName = "";

        public string ActionName
        {
            get { return _ActionName; }
            set { _ActionName = value; }
        }
        private string _ResultantAcitivity = "";

        public string ResultantAcitivity
        {
            get { return _ResultantAcitivity; }
            set { _ResultantAcitivity = value; }
        }
        private string _ActionDll = "";

        public string ActionDll
        {
            get { return _ActionDll; }
            set { _ActionDll = value; }
        }
        private string _ActionClass = "";

        public string ActionClass
        {
            get { return _ActionClass; }
            set { _ActionClass = value; }
        }

        /// <summary>
        /// Unlike the other Action strings, this auto-property has no initialiser, so it starts as
        /// null rather than "".
        /// </summary>
        public string RoutingRuleName { get; set; }
    }

    public class Activity
    {
        private string _ActivityName = "";

        public string ActivityName
        {
            get { return _ActivityName; }
            set { _ActivityName = value; }
        }
        private string _NextActivity = "";

        public string NextActivity
        {
            get { return _NextActivity; }
            set { _NextActivity = value; }
        }
        private string _PreviousActivity = "";

        public string PreviousActivity
        {
            get { return _PreviousActivity; }
            set { _PreviousActivity = value; }
        }

        /// <summary>
        /// Each Activity starts with its own new default Action and an empty action list, so
        /// callers can fill them in without first checking for null. The setters still accept null,
        /// which replaces those starting objects.
        /// </summary>
        private Action _DefaultAction = new Action();
        public Action DefaultAction
        {
            get { return _DefaultAction; }
            set { _DefaultAction = value; }
        }
        private string _State = "";

        public string State
        {
            get { return _State; }
            set { _State = value; }
        }

        private List<Action> _Actions = new List<Action>();

        public List<Action> Actions
        {
            get { return _Actions; }
            set { _Actions = value; }
        }
        /// <summary>
        /// Unlike the other Activity strings, this field has no initialiser and starts as null.
        /// </summary>
        private string _EmailAction;

        public string EmailAction
        {
            get { return _EmailAction; }
            set { _EmailAction = value; }
        }
    }
}
