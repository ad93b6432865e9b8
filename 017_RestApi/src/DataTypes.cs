using System;

namespace RestApi.DataTypes
{
    // Callbacks through which the request states hand their results on.
    public delegate void PriceCallback(string symbol, DateTime time, double bid, double ask);
    public delegate void HeartbeatCallback(DateTime time);
    public delegate void HistoryCallback(int id, string data);
    public delegate void TransactionCallback(string data);
    public delegate void AccountDetailsCallback(int id, string data);
    public delegate void AccountPositionsCallback(int id, string data);
    public delegate void AccountTransactionsCallback(int id, string data);
}

namespace RestApi
{
    /// <summary>
    /// One request of an account's details, positions or transactions.
    /// </summary>
    public class AccountState : RequestState
    {
        public int id;

        public AccountState(int _id) : base()
        {
            id = _id;
        }
    }
}
