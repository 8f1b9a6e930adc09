using System;

namespace DorveTo
{
    /// <summary>The exception the library throws when its own licence check fails.</summary>
    public class QLMException : Exception
    {
        public QLMException(string message) : base(message)
        {
        }
    }
}
