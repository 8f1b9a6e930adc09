using System.Security;

class SerialKeyBuilder
{
    /// <summary>
    /// Returns the fixed country value as protected text, built one character at a time.
    /// </summary>
    internal static SecureString BuildSerialKey()
    {
        var chars = SelfHolder566.jxj();

        SelfHolder567.jxl(chars, 'C');
        SelfHolder567.jxl(chars, 'a');
        SelfHolder567.jxl(chars, 'n');
        SelfHolder567.jxl(chars, 'a');
        SelfHolder567.jxl(chars, 'd');
        SelfHolder567.jxl(chars, 'a');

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
        var chars = SelfHolder566.jxj();

        SelfHolder567.jxl(chars, 'E');
        SelfHolder567.jxl(chars, 'n');
        SelfHolder567.jxl(chars, 'g');
        SelfHolder567.jxl(chars, 'l');
        SelfHolder567.jxl(chars, 'i');
        SelfHolder567.jxl(chars, 's');
        SelfHolder567.jxl(chars, 'h');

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
        var chars = SelfHolder566.jxj();

        SelfHolder567.jxl(chars, 'E');
        SelfHolder567.jxl(chars, 'n');
        SelfHolder567.jxl(chars, 'c');
        SelfHolder567.jxl(chars, 'o');
        SelfHolder567.jxl(chars, 'd');
        SelfHolder567.jxl(chars, 'i');
        SelfHolder567.jxl(chars, 'n');
        SelfHolder567.jxl(chars, 'g');

        return chars;
    }
}
