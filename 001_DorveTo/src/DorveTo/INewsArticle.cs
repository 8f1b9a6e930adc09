namespace DorveTo
{
    /// <summary>Interface of QlmNewsArticle: a news article.</summary>
    public interface INewsArticle
    {
    }
}
