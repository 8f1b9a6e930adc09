using System.Security;

class SerialKeyBuilder
{
    /// <summary>
    /// Returns the fixed country value as protected text, built one character at a time.
    /// </summary>
    internal static SecureString BuildSerialKey()
    {
        var chars = new SecureString();

        chars.AppendChar('C');
        chars.AppendChar('a');
        chars.AppendChar('n');
        chars.AppendChar('a');
        chars.AppendChar('d');
        chars.AppendChar('a');

        return chars;
    }
}

class ActivationKeyBuilder
{
    /// <summary>
    /// Returns the fixed language value as protected text, built one character at a time.
    /// </summary>
    internal static SecureString BuildActivationKey()
    {
        var chars = new SecureString();

        chars.AppendChar('E');
        chars.AppendChar('n');
        chars.AppendChar('g');
        chars.AppendChar('l');
        chars.AppendChar('i');
        chars.AppendChar('s');
        chars.AppendChar('h');

        return chars;
    }
}

class TrialKeyBuilder
{
    /// <summary>
    /// Returns the fixed text-encoding label as protected text, built one character at a time.
    /// </summary>
    internal static SecureString BuildTrialKey()
    {
        var chars = new SecureString();

        chars.AppendChar('E');
        chars.AppendChar('n');
        chars.AppendChar('c');
        chars.AppendChar('o');
        chars.AppendChar('d');
        chars.AppendChar('i');
        chars.AppendChar('n');
        chars.AppendChar('g');

        return chars;
    }
}
