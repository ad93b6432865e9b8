/*
 * Wraps a symbol-info struct as a comparable, serializable instrument. Its identity is the text
 * made from symbol name, category name and exchange, and equality and hashing use only that ID.
 * Custom serialization writes seven named values and rebuilds the struct from them, and treats the
 * currency entry as optional when reading.
 */
using System;
using ATPluginInterfaceInterop;
using PaperTrading.Plugin;
using System.Runtime.Serialization;

namespace PaperTrading
{
    [Serializable]
    public sealed class Instrument : IEquatable<Instrument>, ISerializable
    {
        public MTPA_MCSymbolInfo2 Info { get; private set; }

        /// <summary>
        /// Big point value, min move, price scale and currency are not part of the ID, so
        /// instruments that differ only in those compare equal.
        /// </summary>
        public string ID { get { return Info.SymbolName + Info.SymbolCategory.ToString() + Info.SymbolExchange; } }

        public Instrument(MTPA_MCSymbolInfo2 info)
        {
            this.Info = info;
        }

        /// <summary>
        /// The deserialization constructor reads the keys GetObjectData writes; each required key
        /// that is missing makes GetValue throw.
        /// </summary>
        public Instrument(SerializationInfo info, StreamingContext context)
        {
            var name = (string)info.GetValue("SymbolName", typeof(string));
            var exchange = (string)info.GetValue("SymbolExchange", typeof(string));
            var bigpoint = (double)info.GetValue("BigPointValue", typeof(double));
            var minmove = (int)info.GetValue("MinMove", typeof(int));
            var pricescale = (double)info.GetValue("PriceScale", typeof(double));
            var category = (MTPA_MCSymbolCategories)info.GetValue("SymbolCategory", typeof(MTPA_MCSymbolCategories));

            // Data stored without a SymbolCurrency entry still loads, since the failing read is
            // swallowed and the currency stays 0.
            MTPA_MCSymbolCurrency symbolcurrency = 0;
            try
            {
                 symbolcurrency = (MTPA_MCSymbolCurrency)info.GetValue("SymbolCurrency", typeof(MTPA_MCSymbolCurrency));
            }
            catch{}

            // Only the seven stored values are filled in; every other member of the struct keeps
            // its default.
            this.Info = new MTPA_MCSymbolInfo2() { BigPointValue = bigpoint, MinMove = minmove, SymbolCategory = category, PriceScale = pricescale, SymbolExchange = exchange, SymbolName = name, SymbolCurrency = symbolcurrency };
        }

        #region IEquatable<Instrument> members

        /// <summary>
        /// The key names here must match those read in the deserialization constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("SymbolName", Info.SymbolName, typeof(string));
            info.AddValue("SymbolExchange", Info.SymbolExchange, typeof(string));
            info.AddValue("BigPointValue", Info.BigPointValue, typeof(double));
            info.AddValue("MinMove", Info.MinMove, typeof(int));
            info.AddValue("PriceScale", Info.PriceScale, typeof(double));
            info.AddValue("SymbolCategory", Info.SymbolCategory, typeof(MTPA_MCSymbolCategories));
            info.AddValue("SymbolCurrency", Info.SymbolCurrency, typeof(MTPA_MCSymbolCurrency));
        }

        public bool Equals(Instrument other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;
            // Compares the ID strings ordinally, so case and every character count.
            return this.ID.Equals(other.ID);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj is Instrument && Equals((Instrument)obj);
        }
        public override int GetHashCode()
        {
            return ID.GetHashCode();
        }
        public static bool operator ==(Instrument left, Instrument right)
        {
            // object.Equals handles null on either side before calling the Equals override.
            return Object.Equals(left, right);
        }
        public static bool operator !=(Instrument left, Instrument right)
        {
            return !Object.Equals(left, right);
        }
        #endregion
    }
}
