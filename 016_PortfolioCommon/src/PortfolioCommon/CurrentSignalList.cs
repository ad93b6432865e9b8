/*
 * Tracks the selected signal list as at most one strategy index, on top of Current<int>. A single
 * selection goes to the selection host's SelectSignalList; a list selection is not supported and
 * only asserts. Update pulls indexes that fall past the strategy count back to the last strategy,
 * removing duplicates, and then refreshes the dependent signal selection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using PMAdapterInterface.common;
using PMAdapterInterface.environment;

namespace PortfolioCommon
{
    public class CurrentSignalList:Current<int>,ICurrentSignalListEx
    {
        public CurrentSignalList(Environment _environment, DataMediator _host):
            base(_environment,_host)
        {
        }

        public CurrentSignalList(Current<int> _from):
            base(_from)
        {
            
        }
        #region Current<int>
        protected sealed override void ChangeDMSelection(int _new)
        {
            selectionsHost.SelectSignalList(_new);
        }

        protected override void ChangeSelection(List<int> _new)
        {
            // At most one index may be selected, and this is checked only in DEBUG builds.
            Debug.Assert(_new.Count <= 1);
            selection = _new;
        }
        #endregion
        #region Ixcard
        public void Update()
        {
            int cnt = portfolioManager.Strategies.Count;
            var s = new List<int>();
            foreach (var i in selection)
            {
                // With 3 strategies, [5] becomes [2]. With no strategies, last is -1 and the
                // selection becomes [-1].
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
            // Refreshes the signal selection after the list index may have moved, so signals are
            // re-checked against it.
            environment.DataMediator.currentSignalsObj.Update();
        }
        protected sealed override void ChangeDMSelection(List<int> _new)
        {
            // Fails in DEBUG builds and does nothing in release, so the selection is left
            // unchanged.
            Debug.Assert(false);
        }
        #endregion
    }
}
