/*
 * Tracks selected signals as (strategy id, signal id) pairs, with both single and list selections
 * forwarded to the selection host. Update first moves each pair whose strategy lies past the end
 * onto the last strategy, keeping its signal id. It then drops pairs whose strategy is negative,
 * whose signal id is null, or whose id is not below that strategy's signal count. Unlike the
 * integer selections, it does not remove duplicates.
 */
using System;
using System.Collections.Generic;
using PMAdapterInterface.common;
using PMAdapterInterface.environment;
using PMAdapterInterface;

namespace PortfolioCommon
{
    ///<summary>
    ///using SignalIdOwned struct to provide type safety
    ///</summary>
    public class CurrentSignals : Current<SignalIdOwned>,ICurrentSignalsEx
    {

        public CurrentSignals(Environment _environment, DataMediator _host)
            : base(_environment, _host)
        {
        }

        public CurrentSignals(Current<SignalIdOwned> _from)
            : base(_from)
        {

        }

        #region implementation
        protected sealed override void ChangeDMSelection(SignalIdOwned _new)
        {
            selectionsHost.SelectSignal(_new);
        }

        protected sealed override void ChangeDMSelection(List<SignalIdOwned> _new)
        {
            selectionsHost.SelectSignals(_new);
        }
        protected override void ChangeSelection(List<SignalIdOwned> _new)
        {
           selection = _new;
        }
        #endregion
        #region Ixcard
        public void Update()
        {
            int cnt = portfolioManager.Strategies.Count;
           
            var s = new List<SignalIdOwned>();
            foreach (var i in selection)
            {
                // With 2 strategies, (4,3) becomes (1,3) and is then checked against strategy 1's
                // signals.
                var tmp = i.StrategyID >= cnt 
                    ? new SignalIdOwned(cnt - 1, i.Id) 
                    : i;
                // The && short-circuits, so with no strategies (cnt - 1 = -1) UpdateRange never
                // indexes Strategies[-1].
                if (tmp.StrategyID >= 0 && UpdateRange(ref tmp))
                    s.Add(tmp);
            }
            selection = s;
        }
        bool UpdateRange(ref SignalIdOwned i)
        {
            int? id = i.Id;
            int cnt =portfolioManager.Strategies[i.StrategyID].Signals.Count;
            // The lifted < is false for a null id, so null-id pairs are dropped. With 3 signals,
            // id 2 is kept and id 3 is dropped.
            return id < cnt && id != null;
        }
        #endregion

   }
   
}
