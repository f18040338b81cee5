/*
 * Holds one name/value pair of strings; both properties start as null.
 */
namespace com.velberel.crux.web.wrokflows
{
    public class DbAttribute
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
