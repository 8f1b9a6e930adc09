// Written for the build: IsSqlStatementBuilder names this class and its NullString and nothing in
// the sources holds it. NullString is the text that stands for a NULL value: the empty string, so
// an empty value that AddEntry does not skip is written as NULL.
namespace DorveTo
{
    public static class QlmDataStatic
    {
        public const string NullString = "";
    }
}
