/*
 * Defines a role rule as a list of role names and the Conditions value that combines them. It
 * defaults to or over an empty list, and both can be replaced, including with null.
 */
using System.Collections.Generic;
using com.syvoto.configuration.Enums;
namespace com.syvoto.configuration.DTOs
{
    public class RoleConfigurationInformation
    {
        private Conditions _RoleCondition = Conditions.or;
        private List<string> _RoleNames = new List<string>();

        public Conditions RoleCondition
        {
            get { return _RoleCondition; }
            set { _RoleCondition = value; }
        }

        public List<string> RoleNames
        {
            get { return _RoleNames; }
            set { _RoleNames = value; }
        }
    }
}
