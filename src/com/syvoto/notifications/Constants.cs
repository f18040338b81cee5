/*
 * Bracket strings that wrap a tag name into a template placeholder, such as [FullName].
 */
namespace com.syvoto.notifications
{
    public class Constants
    {
        public const string PlaceHolderOpenBracket = "[";
        public const string PlaceHolderClosingBracket = "]";
    }
}
