/*
 * Plain data holder for an attribute name, a condition key, two values and a data type.
 */
namespace com.velberel.crux.web.wrokflows
{
    public class SubCondition
    {
        public string AttributeName { get; set; }
        public string ConditionKey { get; set; }
        public string Value1 { get; set; }
        public string Value2 { get; set; }
        public string DataType { get; set; }

    }
}
