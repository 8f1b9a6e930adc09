// The code's own strings live in a table that is hidden and not part of these sources. Nothing
// stands in for their text: every lookup returns a token made from the id alone, one letter for
// the table followed by the id's digits, so that names built from it stay valid and distinct.

/// <summary>Lookups in the hidden string table: "s" followed by the id.</summary>
internal static class StringTable
{
    internal static string GetErrorMessage(int id) => "s" + id;

    internal static string GetString(int id) => "s" + id;
}

/// <summary>Lookups in the second hidden string table: "r" followed by the id.</summary>
internal static class StringResolver
{
    internal static string GetErrorMessage(int id) => "r" + id;

    internal static string GetString(int id) => "r" + id;

    internal static string hof(int id) => "r" + id;
}
