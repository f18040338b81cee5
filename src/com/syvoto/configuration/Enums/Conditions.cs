namespace com.syvoto.configuration.Enums
{
    /// <summary>
    /// Ways of combining role names in a role rule. Crux.config's lower-cased names parse to the
    /// same values the security manager compares with: all ("*") and none are Empty (every
    /// signed-in user), or is Or, and is And, single is SingleRole.
    /// </summary>
    public enum Conditions
    {
        and,
        or,
        all,
        single,
        none = all,
        And = and,
        Or = or,
        SingleRole = single,
        Empty = all
    }
}
