namespace DorveTo
{
    /// <summary>Interface of QlmLicense: the licence object.</summary>
    public interface IQlmLicense
    {
    }
}
