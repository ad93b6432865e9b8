using System;
using System.Collections;
using System.Collections.Generic;

namespace ZendeDor
{
    /// <summary>A list that its readers can read and not change.</summary>
    public interface IROList<T> : IEnumerable<T>
    {
        int Count { get; }
        T this[int index] { get; }
    }

    /// <summary>A read-only list over m_impl, which the class that derives from it fills.</summary>
    public class ROList<T> : IROList<T>
    {
        protected readonly List<T> m_impl = new List<T>();

        public int Count { get { return m_impl.Count; } }
        public T this[int index] { get { return m_impl[index]; } }
        public IEnumerator<T> GetEnumerator() { return m_impl.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class Pair<T1, T2>
    {
        public Pair(T1 first, T2 second)
        {
            First = first;
            Second = second;
        }

        public T1 First { get; private set; }
        public T2 Second { get; private set; }
    }

    public class Pair<T> : Pair<T, T>
    {
        public Pair(T first, T second) : base(first, second) { }
    }

    /// <summary>The platform's symbol categories; None is its "any category" number.</summary>
    public enum ESymbolCategory
    {
        None = 254
    }

    /// <summary>
    /// The platform's resolution types; a day is 4, the number that symbol records default to.
    /// Day is the short name of eRESOLUTION_DAY.
    /// </summary>
    public enum EResolution
    {
        eRESOLUTION_MINUTE = 2,
        eRESOLUTION_DAY = 4,
        eRESOLUTION_MINUTE_TICK,
        eRESOLUTION_MINUTE_VOLUME,
        eRESOLUTION_POINT_AND_FIGURE,
        eRESOLUTION_RENKO,
        eRESOLUTION_KAGI,
        eRESOLUTION_LINEBREAKS,
        eRESOLUTION_RANGE,
        Day = eRESOLUTION_DAY
    }

    /// <summary>A bar resolution: its type and how many units of it make a bar.</summary>
    [Serializable]
    public struct Resolution : IEquatable<Resolution>
    {
        readonly EResolution m_type;
        readonly uint m_size;

        public Resolution(EResolution type, uint size)
        {
            m_type = type;
            m_size = size;
        }

        public EResolution Type { get { return m_type; } }
        public uint Size { get { return m_size; } }

        public bool Equals(Resolution other) { return m_type == other.m_type && m_size == other.m_size; }
        public override bool Equals(object obj) { return obj is Resolution && Equals((Resolution)obj); }
        public override int GetHashCode() { return ((int)m_type * 397) ^ (int)m_size; }
    }

    public enum RequestTimeZone
    {
        GMT
    }

    /// <summary>The quote field of a request; Trade is the platform's number for trades, its default.</summary>
    public enum RequestQuoteField
    {
        Trade = 201
    }

    public enum OptionType
    {
        None
    }

    public enum BuildVolumeOn
    {
        Sell
    }

    /// <summary>Chart types by the numbers the symbols keep; bars are 0, the default.</summary>
    public enum ChartType
    {
        BarType,
        LineBreakType,
        KgRgType
    }
}
