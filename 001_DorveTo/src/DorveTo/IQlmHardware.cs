namespace DorveTo
{
    /// <summary>Interface of QlmHardware: the computer identifiers.</summary>
    public interface IQlmHardware
    {
    }
}
