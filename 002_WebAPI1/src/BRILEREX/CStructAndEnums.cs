using System;
using OECOrderParams = PRILEDEX.TORLAFENOrderParams;

namespace BRILEREX
{
    #region Structures And Enumerations

    /// <summary>
    /// A class, so every holder of a reference sees the same completion and cancel flags.
    /// </summary>
    public class CIntOrderInfo
    {
        ///
        /// The InternalID of each order
        ///
        [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.I4)]
        public int m_IntOrderID;
        ///
        /// Check order is complete or not
        ///
        public bool m_CompleteStatus;
        ///
        /// The complete time of each order
        ///
        public DateTime m_CompleteTime;
        ///
        /// Whether to cancel the order
        ///
        public bool m_Cancelled;

        ///
        /// Constructor
        ///
        /// InternalID of each order
        public CIntOrderInfo(int IntOrderID)
        {
            m_IntOrderID = IntOrderID;
            // m_CompleteTime is not assigned here and stays DateTime.MinValue until it is set
            // elsewhere.
            m_CompleteStatus = false;
            m_Cancelled = false;
        }

    }

    /// <summary>
    /// A struct, so assigning it copies the fields, and a default instance has a null
    /// m_strContract.
    /// </summary>
    public struct SOrderInfo
    {
        public string m_strContract;
        public OECOrderParams m_OrderParams;

        public SOrderInfo(string sContract)
        {
            m_strContract = sContract;
            m_OrderParams = new OECOrderParams();
        }

        public SOrderInfo(string sContract, OECOrderParams OrderParams)
        {
            m_strContract = sContract;
            m_OrderParams = OrderParams;
        }
    }

    #endregion
}
