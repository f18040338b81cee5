/*
 * Pairs a resultant activity name with a flag for firing the parent plugin.
 */
namespace com.syvoto.web.wrokflows.DTOs
{
    public class ConditionResult
    {
        public string ResultantActivity { get; set; }
        public bool FireParentActivityPlugin { get; set; }
    }
}
