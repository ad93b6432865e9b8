using System;

namespace PaperTrading
{
    /// <summary>
    /// Represents typical entity like order execution operation
    /// </summary>
    public interface IEntity<T> : IComparable<T>, IEquatable<T>
    {
        /// <summary>
        /// Unique ID
        /// </summary>
        string ID { get; }
    }
}
