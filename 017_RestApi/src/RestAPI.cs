using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Web.Script.Serialization;
using System.Timers;
using RestApi.DataTypes;
using System.IO;

namespace RestApi
{
  public class RequestState
   {
    public const int BUFFER_SIZE = 1024*1024;
    // Data buffer for incoming data.
    public byte[] bufferRead;
    // Holds the REST Request string.
    public System.Text.StringBuilder requestData;

    public HttpWebRequest request;    
    public HttpWebResponse response;    
    // Stream to read data from response.
    public Stream responseStream;
    public string symbol;

    public int count;

    public bool InProcess;
    public bool completed;
    public string request_str;
    public DateTime dtStart; // time of conn start

    // backup for deleted
    public string prev_str;

    public RequestState()
    {
      bufferRead = null;
      requestData = new StringBuilder("");
      request = null;
      responseStream = null;
      symbol = "";
      request_str = "";
      count = 0;
      completed = false;
      InProcess = false;
      prev_str = "";
    }

    public string GetKey()
    {
      // Keyed by symbol alone, so two states for the same symbol share one key; an empty symbol
      // gives ";".
      return symbol + ";";
    }
    
    public  bool IsTimeouted()
    {
      // Only a started, unfinished request can time out; Stop clears request, which also ends
      // timeout checks.
      if(request != null && InProcess && !completed)
      {
        var t =DateTime.UtcNow;
        // if past - too long; if future differ from time correction
        if(dtStart.AddMilliseconds(request.Timeout) < t || dtStart > t)
        {
          // timeout
          return true;
        }        
      }
      return false;
    }

    public bool IsCompleted()
    {
      return completed;   
    }

    /// <summary>
    /// Returns false with no error text when request is null; a fresh buffer of BUFFER_SIZE bytes
    /// (1 MiB) is allocated on each start.
    /// </summary>
    public  bool Start(AsyncCallback callback, ref string err)
    {
      var ret = false;
      try
      {
        if(request != null)
        {
          completed = false;
          bufferRead = new byte[RequestState.BUFFER_SIZE];         
            
          request.BeginGetResponse(callback, this);
          // dtStart and InProcess are set only after BeginGetResponse returns, so a request that
          // throws there is marked completed and never reported as timed out.
          dtStart = DateTime.UtcNow;
          InProcess = true;
          ret = true;
        }
      }
      catch(System.Net.WebException e) 
      {// timeout     
        completed = true;
        err = e.Message;
      }
      catch(System.Exception e) 
      {
        completed = true;
        err = e.Message;
      }
      return ret;
    }

    /// <summary>
    /// Each step may throw; any exception skips the remaining cleanup, but the state is still reset
    /// to not in process and completed, and true is always returned.
    /// </summary>
    public bool Stop()
    {
      try
      {
        if(request != null)
        {
          request.Abort();
        }

        if (responseStream != null)
        {
          responseStream.Close();
          responseStream = null;
        }

        requestData.Remove(0, requestData.Length);
        bufferRead = null;
        if(response != null)         
          response.Close();
        request = null;          
      }
      catch(System.Exception)
      {
      }
      // Resetting dtStart together with InProcess = false keeps IsTimeouted false until the next
      // Start.
      dtStart = new DateTime();
      InProcess = false;
      completed = true;       
      return true;
    }
  }

  // one handled provides connection
  public class RatesRequestState: RequestState
  {
    public PriceCallback  callback;
    public HeartbeatCallback hbit_callback;
  
    public RatesRequestState() : base()
    {
      callback = null;
    }
  }

  // one hendled provides connection
  public class HistoryRequestState: RequestState
  {
    public int id;
    public DateTime start, end;
    public string granularity;
    public string candle_fmt;
    public HistoryCallback callback;

    public HistoryRequestState() : base()
    {
      callback = null;
    }
  }

  // one active Orders Listeners per API, threads are different
  public class OrdersListenerState : RequestState
  {
    public TransactionCallback trans_callback;
    public HeartbeatCallback hbit_callback;

    public OrdersListenerState() : base()
    {
    }
  }

  // collection of callbacks to fill
  public class AccountCallbacks 
  {
    public AccountDetailsCallback account_details_callback;
    public AccountPositionsCallback account_positions_callback;
    public AccountTransactionsCallback account_transactions_callback;

    public AccountCallbacks()
    {
    }
  };

// One active Connection for multiple id (apid id) per Stream(rest API class - TerminalTrader.cs)
// and one connection per Symbol per Stream for rest APi Rates
// and one connection per Symbol per Stream for rest APi History
// and one connection per Stream for Orders Listener per Account
// all these connections will be terminated by Earlier time out (Deadline)
// next connection by same endpoints will be restarted another time
  public class AccountDetailsState
  {
    public AccountState account_details_state;
    public AccountState account_positions_state;
    public AccountState account_transactions_state;

    /// <summary>
    /// Zero is accepted as the starting transaction id.
    /// </summary>
    public long trans_id;      // last transaction for ALL account for first transaction ID with 0 is OK, any transaction only for specified account
    public AccountCallbacks account_callbacks;

    public AccountDetailsState(int _id, long _trans_id, AccountCallbacks _account_callbacks)
    {         
      account_details_state = new AccountState(_id);
      account_positions_state = new AccountState(_id);
      account_transactions_state = new AccountState(_id);
      account_callbacks = _account_callbacks;
      trans_id = _trans_id;      
    }

    /// <summary>
    /// Completed only when all three account requests have completed.
    /// </summary>
    public  bool IsCompleted()
    {
      return
      account_details_state.IsCompleted() &&
      account_positions_state.IsCompleted() &&
      account_transactions_state.IsCompleted();
    }

    /// <summary>
    /// One timed-out request is enough to treat the whole account state as timed out.
    /// </summary>
    public  bool IsTimeouted()
    {
      return 
      account_details_state.IsTimeouted() ||
      account_positions_state.IsTimeouted() ||
      account_transactions_state.IsTimeouted();
    }


    /// <summary>
    /// Stops all three requests in order; AccountState.Stop results are ignored.
    /// </summary>
    public  void Stop()
    {
      account_details_state.Stop();
      account_positions_state.Stop();
      account_transactions_state.Stop();
    }
  }
}
