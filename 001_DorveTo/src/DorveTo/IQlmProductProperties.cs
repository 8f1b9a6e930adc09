/*
 * Describes a list of product properties that can be loaded from XML, checked against a public-key
 * signature and searched by category and name.
 */
using System.ComponentModel;

namespace DorveTo
{
    /// <summary>Interface of QlmProductProperties: a signed list of product properties.</summary>
    public interface IQlmProductProperties
    {
        int Count { get; }
        BindingList<IQlmProductProperty> Properties { get; set; }
        bool ValidateSignature(string xmlValue, string publicKey, out string errorMessage);
        void Deserialize(string xmlContent);
        IQlmProductProperty GetProperty(string category, string name);
    }
}
