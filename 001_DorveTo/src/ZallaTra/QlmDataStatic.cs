// Written for the build: IsSqlStatementBuilder names this class and its NullString and nothing in
// the sources holds it. NullString is the text that stands for a NULL value: the empty string, so
// that an SqlNull entry's "=NULL" + value stays plain "=NULL".
namespace DorveTo
{
    public static class QlmDataStatic
    {
        public const string NullString = "";
    }
}
