namespace com.syvoto.configuration.Enums
{
    /// <summary>
    /// Ways of combining role names in a role rule.
    /// </summary>
    public enum Conditions
    {
        and,
        or,
        all,
        single,
        none
    }
}
