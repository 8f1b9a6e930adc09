namespace DorveTo
{
    /// <summary>Interface of QlmArguments: a list of arguments.</summary>
    public interface IQlmArguments
    {
    }
}
