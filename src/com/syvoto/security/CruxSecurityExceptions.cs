/*
 * Holds one shared, static exception that the security manager throws when a role configuration's
 * condition cannot be evaluated.
 */
using System;

namespace com.syvoto.security
{
    public class CruxSecurityExceptions
    {
        public CruxSecurityExceptions()
        {

        }
        public static Exception InvalidConditionException = new Exception("Invalid Condition. The Condition May Not Be Valid For The Given Method Where It Is Being Used.");
    }
}
