using System;

namespace DorveTo
{
    /// <summary>Interface of QlmProductProperty: a product property.</summary>
    public interface IQlmProductProperty
    {
        string ID { get; set; }
        string GUID { get; set; }
        string Name { get; set; }
        string Category { get; set; }
        string Type { get; set; }
        string Help { get; set; }
        /// <summary>
        /// DefaultValue, PropValue and Value are three separate object members. Callers cast each
        /// one to the type it holds.
        /// </summary>
        object DefaultValue { get; set; }
        object PropValue { get; set; }
        object Value { get; set; }
        EProductPropertyEnforce Enforce { get; set; }
        DateTime LastDefinitionUpdate { get; set; }
        /// <summary>
        /// LastValueUpdate and LastValueUpdated are two distinct members. Each one is set on its
        /// own.
        /// </summary>
        DateTime LastValueUpdate { get; set; }
        DateTime LastValueUpdated { get; set; }
        DateTime ExpiryDate { get; set; }
    }
}
