/// <summary>
/// Holds one entry's tag, attribute name and value, as three public fields set once by the
/// constructor.
/// </summary>
internal class ConfigEntry
{
    public string Tag;
    public string AttributeName;
    public string Value;

    public ConfigEntry(string tag, string attribute, string value)
    {
        Tag = tag;
        AttributeName = attribute;
        Value = value;
    }
}
