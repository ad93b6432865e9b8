/*
 * Four request types extend the ddfplus historical client's end-of-day, minute, nearby-minute and
 * tick requests so each also carries a transaction ID and reports its symbol through
 * IBC_HistoryRequest. Every instance starts with ID -1 until SetTransID assigns one.
 */
using System;
using ddfplus.Historical.Client;

namespace bc_api
{
    public class CBC_HistoryEODRequest : EODRequest, IBC_HistoryRequest
    {
        /// <summary>
        /// Transaction ID tying this request to its caller; stays -1 until SetTransID is called.
        /// </summary>
        protected Int64 m_TransID;

        /// <summary>
        /// The EODData argument goes to the base EODRequest constructor before the ID is reset to
        /// -1.
        /// </summary>
        public CBC_HistoryEODRequest(EODData data) : base(data)
        {
            SetTransID(-1);
        }
        public void SetTransID(Int64 TransID)
        {
            m_TransID = TransID;
        }
        public Int64 GetTransID()
        {
            return m_TransID;
        }
        public String GetReqSymb()
        {
            return (this.Symbol);
        }
    }

    public class CBC_HistoryMinuteRequest : MinuteRequest, IBC_HistoryRequest
    {
        protected Int64 m_TransID;

        public CBC_HistoryMinuteRequest()
        {
            SetTransID(-1);
        }
        public void SetTransID(Int64 TransID)
        {
            m_TransID = TransID;
        }
        public Int64 GetTransID()
        {
            return m_TransID;
        }
        public String GetReqSymb()
        {
            return (this.Symbol);
        }
    }

    public class CBC_HistoryNearbyMinuteRequest : NearbyMinuteRequest, IBC_HistoryRequest
    {
        protected Int64 m_TransID;

        public CBC_HistoryNearbyMinuteRequest()
        {
            SetTransID(-1);
        }
        public void SetTransID(Int64 TransID)
        {
            m_TransID = TransID;
        }
        public Int64 GetTransID()
        {
            return m_TransID;
        }
        public String GetReqSymb()
        {
            // Unlike the other three types, this one prepends "@", so Symbol "ES" is reported as
            // "@ES".
            return ("@" + this.Symbol);
        }
    }

    public class CBC_HistoryTickRequest : TickRequest, IBC_HistoryRequest
    {
        protected Int64 m_TransID;

        public CBC_HistoryTickRequest()
        {
            SetTransID(-1);
        }
        public void SetTransID(Int64 TransID)
        {
            m_TransID = TransID;
        }
        public Int64 GetTransID()
        {
            return m_TransID;
        }
        public String GetReqSymb()
        {
            return (this.Symbol);
        }
    }
}
