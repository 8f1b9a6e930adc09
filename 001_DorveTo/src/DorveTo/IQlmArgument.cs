namespace DorveTo
{
    /// <summary>Interface of QlmArgument: a name/value argument.</summary>
    public interface IQlmArgument
    {
    }
}
