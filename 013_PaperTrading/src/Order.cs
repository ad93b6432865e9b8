/*
 * Represents a simulated order: the order details, integer id, instrument, account name, fill
 * progress and status. A new order starts as working. SetFilled records cumulative and latest
 * fills and moves the status to filled or partly filled. Update changes quantity or prices under a
 * flag mask, and ResetLastFill clears the latest-fill values. Custom serialization flattens the
 * order details into separate named values, because the details field is marked non-serialized.
 * Equality uses id, details, symbol, account, filled count, status and average price, and ordering
 * uses the id text.
 */
using System;
using PaperTrading;
using ATPluginInterfaceInterop;
using System.Runtime.Serialization;

namespace PaperTrading
{
    /// <summary>
    /// Represents order entity 
    /// </summary>
    [Serializable]
    public class Order : IEntity<Order>, ICloneable, ISerializable
    {
        /// <summary>
        /// Original user provided order info
        /// </summary>
        [NonSerialized]
        private MTPA_SOrder3 m_info;

        public int OrderID { get; private set; }

        /// <summary>
        /// Order details
        /// </summary>
        public MTPA_SOrder3 Info 
        { 
            get { return m_info; }
            private set
            { m_info = value; }
        }
        /// <summary>
        /// it's symbol
        /// </summary>
        public Instrument Symbol { get; private set;}
        /// <summary>
        /// it's account name
        /// </summary>
        public string AccountName { get; private set; }
        /// <summary>
        /// How many contracts already filled
        /// </summary>
        public int FilledContracts { get; set; }


        /// <summary>
        /// current filled average price - zero if no fills
        /// </summary>
        public double AvgFillPrice { get; set; }
        /// <summary>
        /// order status
        /// </summary>
        public MTPA_OrdrsStatus Status { get; set; }

        /// <summary>
        /// Gives 0 in any final state, including pending. Otherwise it is quantity minus filled:
        /// for example, quantity 10 with 3 filled and partly filled gives 7.
        /// </summary>
        public int RemainQty { get { return IsFinalState ? 0 : Info.Quantity - FilledContracts; } }

        /// <summary>
        /// Holds the size and price of the latest fill only; SetFilled overwrites them and
        /// ResetLastFill sets them to zero.
        /// </summary>
        public int LastFilledContracts { get; set; }
        public double LastFillPrice { get; set; }

        /// <summary>
        /// A new order starts as working, with zero fills and a zero average price.
        /// </summary>
        public Order(Instrument symbol, MTPA_SOrder3 info, int orderId, string accountId)
        {
            this.Symbol = symbol;
            this.Info = info;
            this.OrderID = orderId;
            this.AccountName = accountId;
            this.Status = MTPA_OrdrsStatus.MTPA_ORDRSTATUS_WORKING;
        }

        #region IEntitiy members
        /// <summary>
        /// Unique id - string view of orderID
        /// </summary>
        public string ID { get { return this.OrderID.ToString(System.Globalization.CultureInfo.InvariantCulture); } }

        /// <summary>
        /// tells if order status if final
        /// </summary>
        public bool IsFinalState { get { switch (Status) { case MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED: case MTPA_OrdrsStatus.MTPA_ORDRSTATUS_CANCEL: case MTPA_OrdrsStatus.MTPA_ORDRSTATUS_REJECTED: case MTPA_OrdrsStatus.MTPA_ORDRSTATUS_PENDING: return true; }; return false; } }

        /// <summary>
        /// Tells if order if filled
        /// </summary>
        public bool IsFilled { get { return MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED == Status || MTPA_OrdrsStatus.MTPA_ORDRSTATUS_PARTFILLED == Status; } }

        /// <summary>
        /// Tells if order action is buy
        /// </summary>
        public bool IsBuy { get { return MTPA_OrdrActn.MTPA_BUY == m_info.Action; } }

        /// <summary>
        /// Tells if order is limit one
        /// </summary>
        public bool IsLimit { get { return MTPA_OrdrCtgry.MTPA_LIMIT == m_info.Category; } }
        #endregion

        #region IEquatable<Order> members
        
        /// <summary>
        /// Writes 19 named values: 11 from the order details, then id, symbol, account, fill
        /// figures and status. The Symbol value is stored through Instrument's own GetObjectData.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("Action", this.Info.Action, typeof(MTPA_OrdrActn));
            info.AddValue("Category", this.Info.Category, typeof(MTPA_OrdrCtgry));
            info.AddValue("FromEntryID", this.Info.FromEntryID, typeof(int));
            info.AddValue("LimitPrice", this.Info.LimitPrice, typeof(double));
            info.AddValue("Quantity", this.Info.Quantity, typeof(int));
            info.AddValue("ReplacedOrderID", this.Info.ReplacedOrderID, typeof(int));
            info.AddValue("StopPrice", this.Info.StopPrice, typeof(double));
            info.AddValue("TIFGTDDate", this.Info.TIFGTDDate, typeof(DateTime));
            info.AddValue("TIFType", this.Info.TIFType, typeof(MTPA_OrdrTimeInForce));
            info.AddValue("Type", this.Info.Type, typeof(MTPA_OrdrType));
            info.AddValue("tag", this.Info.tag, typeof(long));
            info.AddValue("OrderID", this.OrderID, typeof(int));
            info.AddValue("Symbol", this.Symbol, typeof(Instrument));
            info.AddValue("AccountName", this.AccountName, typeof(string));
            info.AddValue("FilledContracts", this.FilledContracts, typeof(int));
            info.AddValue("AvgFillPrice", this.AvgFillPrice, typeof(double));
            info.AddValue("Status", this.Status, typeof(MTPA_OrdrsStatus));
            info.AddValue("LastFilledContracts", this.LastFilledContracts, typeof(int));
            info.AddValue("LastFillPrice", this.LastFillPrice, typeof(double));
        }
        /// <summary>
        /// Rebuilds the details from the same 11 keys. Unlike Instrument, it has no optional keys,
        /// so each missing entry makes GetValue throw.
        /// </summary>
        public Order(SerializationInfo info, StreamingContext context)
        {
            this.Info = new MTPA_SOrder3
            {
                Action = (MTPA_OrdrActn)info.GetValue("Action", typeof(MTPA_OrdrActn)), 
                Category = (MTPA_OrdrCtgry)info.GetValue("Category", typeof(MTPA_OrdrCtgry)), 
                FromEntryID = (int)info.GetValue("FromEntryID", typeof(int)), 
                LimitPrice = (double)info.GetValue("LimitPrice", typeof(double)), 
                Quantity = (int)info.GetValue("Quantity", typeof(int)), 
                ReplacedOrderID = (int)info.GetValue("ReplacedOrderID", typeof(int)), 
                StopPrice = (double)info.GetValue("StopPrice", typeof(double)), 
                TIFGTDDate = (DateTime)info.GetValue("TIFGTDDate", typeof(DateTime)), 
                TIFType = (MTPA_OrdrTimeInForce)info.GetValue("TIFType", typeof(MTPA_OrdrTimeInForce)), 
                Type = (MTPA_OrdrType)info.GetValue("Type", typeof(MTPA_OrdrType)), 
                tag = (long)info.GetValue("tag", typeof(long))
            };
            // The remaining fields are restored in the same order and with the same keys that
            // GetObjectData wrote.
            this.OrderID = (int)info.GetValue("OrderID", typeof(int));
            this.Symbol = (Instrument)info.GetValue("Symbol", typeof(Instrument));
            this.AccountName = (string)info.GetValue("AccountName", typeof(string));
            this.FilledContracts = (int)info.GetValue("FilledContracts", typeof(int));
            this.AvgFillPrice = (double)info.GetValue("AvgFillPrice", typeof(double));
            this.Status = (MTPA_OrdrsStatus)info.GetValue("Status", typeof(MTPA_OrdrsStatus));
            this.LastFilledContracts = (int)info.GetValue("LastFilledContracts", typeof(int));
            this.LastFillPrice = (double)info.GetValue("LastFillPrice", typeof(double));
        }

        public bool Equals(Order other)
        {
            if (ReferenceEquals(null, other)) return false;
            if (ReferenceEquals(this, other)) return true;

            // LastFilledContracts and LastFillPrice are left out of equality. Symbol.Equals is
            // called on this order's symbol, so that symbol must not be null.
            return this.OrderID == other.OrderID && (this.Info.Equals(other.Info) && Symbol.Equals(other.Symbol) && string.Equals(this.AccountName, other.AccountName) && FilledContracts == other.FilledContracts && this.Status.Equals(other.Status) && AvgFillPrice.Equals(other.AvgFillPrice));
        }
        public int CompareTo(Order other)
        {
            // Ordering compares the id as text, not as a number: order "10" sorts before order
            // "9".
            return string.Compare(this.ID, other.ID, StringComparison.InvariantCulture);
        }
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            // The exact runtime type must match, so a derived order never equals a plain Order.
            if (obj.GetType() != this.GetType()) return false;
            return Equals((Order) obj);
        }
        /// <summary>
        /// Hashes the same fields Equals compares, so equal orders get equal hashes. Symbol must
        /// not be null here either.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                var hashCode = OrderID;
                hashCode = (hashCode*397) ^ Info.GetHashCode();
                hashCode = (hashCode*397) ^ (Symbol.GetHashCode());
                hashCode = (hashCode*397) ^ (AccountName != null ? AccountName.GetHashCode() : 0);
                hashCode = (hashCode*397) ^ FilledContracts;
                hashCode = (hashCode*397) ^ Status.GetHashCode();
                hashCode = (hashCode*397) ^ (AvgFillPrice.GetHashCode());
                return hashCode;
            }
        }

        public static bool operator ==(Order left, Order right)
        {
            return Equals(left, right);
        }

        public static bool operator !=(Order left, Order right)
        {
            return !Equals(left, right);
        }
        #endregion

        /// <summary>
        /// MemberwiseClone makes a shallow copy: reference members such as Symbol are shared with
        /// the original.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();
        }

        /// <summary>
        /// Sets both the filled count and the quantity to the same value, so RemainQty becomes 0
        /// while Status stays unchanged.
        /// </summary>
        public void SetAllContracts(int new_contracts)
        {
            this.FilledContracts = new_contracts;
            m_info.Quantity = new_contracts;
        }

        /// <summary>
        /// allFilledContracts and avgFillPrice are running totals, not increments. For example,
        /// quantity 10 with SetFilled(4, p, 4, p) gives partly filled and RemainQty 6; a later
        /// SetFilled(10, p2, 6, q) gives filled.
        /// </summary>
        public void SetFilled(int allFilledContracts, double avgFillPrice, int lastFilledContracts, double lastFillPrice)
        {
            this.LastFilledContracts = lastFilledContracts;
            this.LastFillPrice = lastFillPrice;
            this.FilledContracts = allFilledContracts;
            this.AvgFillPrice = avgFillPrice;
            // Any cumulative count other than the full quantity, even 0, yields partly filled.
            this.Status = Info.Quantity == FilledContracts ? MTPA_OrdrsStatus.MTPA_ORDRSTATUS_FILLED : MTPA_OrdrsStatus.MTPA_ORDRSTATUS_PARTFILLED;
        }

        /// <summary>
        /// Updates quantity and/or stop & limit prices depending on the modified fields
        /// </summary>
        public void Update(MTPA_SOrder3 info, MTPA_ModifiableOrderFields fFields)
        {
            // A flag is set only if masking fFields with it gives the flag back. Quantity and
            // price are tested separately, so one call can change both.
            if (MTPA_ModifiableOrderFields.MTPA_ORDER_FIELD_QUANTITY == (MTPA_ModifiableOrderFields.MTPA_ORDER_FIELD_QUANTITY & fFields))
                m_info.Quantity = info.Quantity;

            if (MTPA_ModifiableOrderFields.MTPA_ORDER_FIELD_PRICE == (MTPA_ModifiableOrderFields.MTPA_ORDER_FIELD_PRICE & fFields))
            {
                // Under the price flag, stop and limit are both replaced together from info,
                // whatever the order category.
                m_info.StopPrice = info.StopPrice;
                m_info.LimitPrice = info.LimitPrice;
            }
        }

        /// <summary>
        /// Clears only the latest-fill values; the cumulative filled count, average price and
        /// status stay.
        /// </summary>
        public void ResetLastFill()
        {
            LastFilledContracts = 0;
            LastFillPrice = 0;
        }

    }
}
