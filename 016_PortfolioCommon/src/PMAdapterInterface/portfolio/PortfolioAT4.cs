/*
 * Groups live automated-trading strategy instances under the portfolio strategy they belong to,
 * and keeps a cached list of portfolio bar performance that is refreshed piece by piece.
 * PortfolioATRTImpl receives instances through AddRTStrategy. Each run of consecutive instances
 * that share one IPortfolioStrategy reference is packed into a PortfolioStrategyAT. Its Update
 * queues UpdateImpl on an ActiveObject, and UpdateImpl asks every group to update its instances.
 * PortfolioBarPerformanceImpl re-reads only the bars that the raw source reports as changed, and
 * returns the first index it touched.
 */
using System;
using System.Collections.Generic;
using PLDataManager;
using PMAdapterInterface.portfolio;
using ZendeDor;
using System.Linq;
using PortfolioCommon;
using IxteTo.ActiveObject;
using TradingLib.ELTrader;

namespace PMAdapterInterface.portfolio
{
  /// <summary>
  /// Base for one running instance of a strategy. Subclasses fill Profile, Account, Instrument,
  /// Status, ATMode and ELTraderID through the protected setters, and supply the update, pause,
  /// close and dispose behaviour.
  /// </summary>
  public abstract class StrategyAT : IStrategyAT, IStrategyATControl
  {
    private readonly IPortfolioStrategy m_my_strat;
    private readonly int m_index;
    protected StrategyATPerformance m_bt_perf;
    protected StrategyATPerformance m_at_perf;

    protected StrategyAT(IPortfolioStrategy _strat, int index)
    {
      m_my_strat = _strat;
      m_index = index;
    }

    public abstract string SerializedInstrumentChartContent { get; }
    string m_profile;
    string m_account;
    string m_instrument;
    string m_status;
    ATMode m_ATMode;
    int m_ELTraderID;

    public string Profile { get { return m_profile; } protected set{ m_profile = value; }}
    public string Account { get { return m_account; } protected set{ m_account = value; }}
    public string Instrument { get { return m_instrument; } protected set{ m_instrument =value; }}
    public string Status { get { return m_status; } protected set{ m_status = value; }}
    public ATMode ATMode { get { return m_ATMode; } protected set{ m_ATMode = value; }}
    public int ELTraderID { get { return m_ELTraderID; } protected set{ m_ELTraderID=value; }}
    /// <summary>
    /// Hands out this same object through its control interface, so a caller holding IStrategyAT
    /// reaches the control members without a cast.
    /// </summary>
    public IStrategyATControl Control { get { return this; } }

    public abstract bool Pause { get; set; }

    public StrategyATPerformance BackTestPerformance
    {
      get { return m_bt_perf; }
    }
    public StrategyATPerformance ATPerformance
    {
      get { return m_at_perf; }
    }

    public abstract void ClosePosition();

    public IPortfolioStrategy PortfolioStrategy
    {
      get { return m_my_strat; }
    }
    public abstract void Dispose();

    public abstract bool Update();
  }

  public class StrategyATCollection : Collection<IStrategyAT>, IStrategyATCollection
  {
    public StrategyATCollection() { }
  }

  internal sealed class PortfolioStrategyAT : IPortfolioStrategyAT
  {
    readonly IPortfolioStrategy m_strategy_static;
    public IPortfolioStrategy StaticStrategy { get { return m_strategy_static; } }

    readonly StrategyATCollection m_items = new StrategyATCollection();

    /// <summary>
    /// Profile, Account and ATMode are copied once from the first instance; instances added later
    /// do not change them.
    /// </summary>
    public PortfolioStrategyAT(IPortfolioStrategy strat, IStrategyAT _rt_str)
    {
      m_strategy_static = strat;
      Profile = _rt_str.Profile;
      Account = _rt_str.Account;
      ATMode = _rt_str.ATMode;
      m_items.Add(_rt_str);
    }

    public IStrategyATCollection Strategies
    {
      get
      {
        return m_items;
      }
    }

    /// <summary>
    /// Calls Update on every instance, then passes the collection the instances that returned true
    /// together with their positions. If only items 1 and 3 report a change, the arrays are [item1,
    /// item3] and [1, 3].
    /// </summary>
    public void Update()
    {
      List<int> index_map = new List<int>(m_items.Count);
      List<IStrategyAT> added_items = new List<IStrategyAT>(m_items.Count);
      for (int i = 0; i < m_items.Count; ++i)
      {
        IStrategyAT my_item = m_items[i];
        if (my_item.Update())
        {
          added_items.Add(my_item);
          index_map.Add(i);
        }
      }
      m_items.Update(added_items.ToArray(), index_map.ToArray());
    }

    public string Name
    {
      get { return m_strategy_static.Name; }
    }

    string m_profile;
    string m_account;
    ATMode m_ATMode;

    public string Profile { get { return m_profile; } private set {m_profile=value; }}
    public string Account { get { return m_account; }private set {m_account=value; }}
    public ATMode ATMode { get { return m_ATMode; } private set{ m_ATMode=value; }}
    
    volatile bool disposed;
    public void Dispose()
    {
      if (disposed)
        return;
      disposed = true;
      Clear();
    }

    void Clear()
    {
      m_items.Clear();
    }

    public void Add(IStrategyAT strategyAt)
    {
      m_items.Add(strategyAt);
    }
  }

  public sealed class PortfolioBarPerformanceImpl : ROList<PortfolioBarPerformance>, IPortfolioBarPerformance
  {
    public PortfolioBarPerformanceImpl(IPortfolioBarPerformanceRaw mRaw)
    {
      m_raw = mRaw;
    }

    readonly IPortfolioBarPerformanceRaw m_raw;

    /// <summary>
    /// Gets from the raw source the range from..to that changed. A start inside the cached list is
    /// passed to ReduceSize before re-reading, and a start beyond it is pulled back to the current
    /// count so no gap appears. With 10 cached bars and range 7..12, ReduceSize(7) is called and
    /// six bars from index 7 are appended. With range 12..14, from becomes 10 and five bars are
    /// read.
    /// </summary>
    public int Update()
    {
      int from, to;
      m_raw.Update( out from, out to);
      if(from < m_impl.Count) m_impl.ReduceSize(from);
      else from = m_impl.Count;
      PortfolioBarPerformance[] pr = m_raw.Get(from, (to - from + 1));
      m_impl.AddRange(pr);
      return from;
    }

    public void  Clear()
    {
        m_impl.Clear();
    }
  }

  public sealed class PortfolioATRTImpl : Collection<IPortfolioStrategyAT>, IPortfolioAT
  {
    volatile bool disposed;
    readonly PortfolioBarPerformanceImpl m_BarPerformance;
    readonly ActiveObject m_events = new ActiveObjectOnWindowMessages(true);

    /// <summary>
    /// Compares only with the last group: A, A, B puts both A instances in one group, but A, B, A
    /// creates a second A group. The cast relies on every group being a PortfolioStrategyAT.
    /// </summary>
    public void AddRTStrategy(IStrategyAT _strat)
    {
      var strategy = _strat.PortfolioStrategy;
      if (0 == Count)
      {
        Add(new PortfolioStrategyAT(strategy, _strat));
      }
      else
      {
        PortfolioStrategyAT last = (PortfolioStrategyAT)this.Last();
        if (!ReferenceEquals(last.StaticStrategy, strategy))
          Add(new PortfolioStrategyAT(strategy, _strat));
        else 
          last.Add(_strat);
      }
    }

    public new void Clear()
    {
      base.Clear();
      m_BarPerformance.Clear();
    }

    /// <summary>
    /// Returns at once; the per-group updates run later on the ActiveObject, in UpdateImpl.
    /// </summary>
    public void Update()
    {
      m_events.DoAsync(UpdateImpl);
    }

    public void UpdateImpl()
    {
      foreach(var item in this)
        item.Update();
    }

    public PortfolioATRTImpl(IPortfolioBarPerformanceRaw barPerformance)
    {
      m_BarPerformance = new PortfolioBarPerformanceImpl(barPerformance);
    }

    /// <summary>
    /// The event queue is disposed before the groups and the bar cache are cleared.
    /// </summary>
    public void Dispose()
    {
      if(disposed)
        return;
      disposed = true;
      m_events.Dispose();
      Clear();
    }

    public IPortfolioBarPerformance BarPerformance
    {
      get { return m_BarPerformance; }
    } 
  }

}
