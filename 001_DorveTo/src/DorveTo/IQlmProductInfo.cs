using System;

namespace DorveTo
{
    /// <summary>Interface of QlmProductInfo: a product.</summary>
    public interface IQlmProductInfo
    {
        string Name { get; set; }
        /// <summary>
        /// Version is text, so it must be parsed before it can be compared by value.
        /// </summary>
        string Version { get; set; }
        string Guid { get; set; }
        string EncryptionKey { get; set; }
        string Filename { get; set; }
        DateTime ReleaseDate { get; set; }
    }
}
