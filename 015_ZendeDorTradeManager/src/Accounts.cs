/*
 * Keeps a live collection of trading accounts by plugging the trading center's account list into
 * the generic data source. The nested converter turns each raw list item into an Account and
 * copies the whole list for an initial load. Disposing the converter releases the list's runtime
 * callable wrapper.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ZendeDor.TradeManager
{
    using ATCenterProxy.interop;

    internal sealed class Accounts : DataSource<Account>, IAccounts, IDataSource<Account>, IDisposable
    {
        public Accounts(ITradingCenter _proxy) : base(_proxy.TradeInfo.Accounts, new Convertor(_proxy.TradeInfo.Accounts))
        {
 
        }

        private sealed class Convertor : IEntityConvertor<Account>, IDisposable
        {
            volatile bool disposed = false;
            private readonly ITC_AccountList m_src;
            public Convertor(ITC_AccountList _src)
            {
                m_src = _src;
            }

            public Account ToEntity(object _item)
            {
                return new Account((ITC_AccountItem)_item);
            }

            public object[] All
            {
                get
                {
                    var result = new List<object>();
                    // Count is read once, so items added while the copy runs are not included.
                    for (int i = 0, end = m_src.Count; i < end; ++i)
                    {
                        result.Add(m_src[i]);
                    }
                    return result.ToArray();
                }
            }

            public void Dispose()
            {
                if (disposed)
                {
                    return;
                }
                disposed = true;

                // FinalReleaseComObject drops every reference count of the wrapper at once, not
                // just one.
                if (Marshal.IsComObject(m_src)) Marshal.FinalReleaseComObject(m_src);
            }
        }
    }
}
