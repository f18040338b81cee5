/*
 * Plain data holder grouping a list of SubCondition objects with two string settings.
 */
using System.Collections.Generic;
namespace com.velberel.crux.web.wrokflows
{
    public class Condition 
    {
        public string ResultantActivity { get; set; }
        public string ActionClass { get; set; }
        /// <summary>
        /// Null until assigned, since nothing here creates the list.
        /// </summary>
        public List<SubCondition> SubConditions { get; set; }
    }
}
