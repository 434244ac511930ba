public static class Log
{
    public enum Type
    {
        Server
    }

    public enum Verbosity
    {
        Error,
        Warning
    }

    /// <summary>
    /// The most verbose messages logged; by default errors and warnings both are.
    /// </summary>
    public static Verbosity level = Verbosity.Warning;

    public static bool Validate(Type type, Verbosity verbosity)
    {
        return verbosity <= level;
    }
}
