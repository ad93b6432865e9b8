/*
 * Tracks the selected strategy as at most one index, on top of Current<int>. A single selection
 * goes to the selection host's SelectStrategy; a list selection only asserts. Update pulls
 * out-of-range indexes back to the last strategy, removing duplicates, and then updates the
 * symbol-list and signal-list selections, which in turn update symbols and signals.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using PMAdapterInterface.portfolio;
using PMAdapterInterface.common;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CurrentStrategies:Current<int>,ICurrentStrategiesEx
    {
        public CurrentStrategies(Environment _environment,DataMediator _host):
            base(_environment,_host)
        {
        }

        public CurrentStrategies(Current<int> _from):
            base(_from)
        {
            
        }
        #region implementation
        protected sealed override void ChangeDMSelection(int _new)
        {
            selectionsHost.SelectStrategy(_new);
        }
        protected sealed override void ChangeDMSelection(List<int> _new)
        {
            Debug.Assert(false);
        }
        protected override void ChangeSelection(List<int> _new)
        {
            // At most one strategy may be selected, and this is checked only in DEBUG builds.
            Debug.Assert(_new.Count <= 1);
            selection = _new;
        }
        #endregion

        #region Ixcard
        public void Update()
        {
            int cnt = portfolioManager.Strategies.Count;
            var s = new List<int>();
            foreach(var i in selection)
            {
                // With 4 strategies, [7] becomes [3]. With none, it becomes [-1].
                if (i >= cnt)
                {
                    var last = cnt - 1;
                    if (!s.Contains(last))
                        s.Add(last);
                }
                else
                    s.Add(i);
            }
            selection = s;
            // The dependent selections are updated after this one is clamped, so they are checked
            // against the new strategy count.
            environment.DataMediator.currentSymbolListObj.Update();
            environment.DataMediator.currentSignalListObj.Update();
        }
        #endregion
    }
}
