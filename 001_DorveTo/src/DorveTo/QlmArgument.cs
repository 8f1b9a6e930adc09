using System;
using System.Xml.Serialization;

namespace DorveTo
{
    /// <summary>
    /// Parameter/value pair for machine-to-machine activation
    /// </summary>
    [Serializable]
    public class QlmArgument : IQlmArgument
    {
        /// <summary>
        /// The parameterless constructor is needed by XmlSerializer.
        /// </summary>
        public QlmArgument()
        {
        }

        public QlmArgument(string name, string value)
        {
            Name = name;
            Value = value;
        }

        /// <summary>
        /// Type is stored as text only; GetArgumentValue never reads it.
        /// </summary>
        public QlmArgument(string name, string value, string _type)
        {
            Name = name;
            Value = value;
            Type = _type;
        }

        /// <summary>
        /// Parameter name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Parameter type in string form
        /// </summary>
        public string Type { get; set; }

        /// <summary>
        /// Parameter value
        /// </summary>
        public string Value { get; set; }
    }
}
