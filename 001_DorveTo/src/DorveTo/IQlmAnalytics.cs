namespace DorveTo
{
    /// <summary>Interface of QlmAnalytics: the analytics client.</summary>
    public interface IQlmAnalytics
    {
    }
}
