using PMAdapterInterface;
using PMAdapterInterface.environment;
using System.Collections.Generic;
namespace PortfolioCommon
{
	/// <summary>
	/// Symbol selection as grid ranges owned by strategy IDs.
	/// </summary>
	public class CurrentSymbols : Current<GridRangeOwned>, ICurrentSymbolsEx
    {
		public CurrentSymbols(Environment _environment, DataMediator _host) : base(_environment, _host) { }
        public CurrentSymbols(Current<GridRangeOwned> _from) : base(_from) { }
        #region ICurrentSymbolFacade Members
        /// <summary>
        /// Keeps the selection valid after strategies or rows were removed: IDs past the end go to
        /// the last strategy (or are dropped when none is left), ranges starting past the last row
        /// are dropped and those reaching past it are clipped. With 4 rows, rows 2 to 9 become 2 to 3.
        /// </summary>
        public void Update()
        {
			int stCount = portfolioManager.Strategies.Count;
            List<GridRangeOwned> newSel = new List<GridRangeOwned>();
			foreach (GridRangeOwned item in selection)
			{
                GridRangeOwned toChk = item;
				if (item.ID >= stCount)
				{
					if (stCount == 0)
						continue;	// no strategy left to own the range
					// Remap to the last strategy.
					toChk = new GridRangeOwned(stCount-1, item.Range);
				}
				if (UpdateRange(ref toChk))
					newSel.Add(toChk);
			}
			selection = newSel;
        }
		private bool UpdateRange(ref GridRangeOwned i)
		{
			int count = portfolioManager.Strategies[i.ID].Grid.RowCount;
			if (i.Range.From.Row >= count)
				return false;           //cut off from selection. throw it away

			if (i.Range.To.Row >= count)
				i = new GridRangeOwned(i.ID, new GridRange(i.Range.From, new GridRC(count-1,i.Range.To.Column))); // cut off row range      
			return true;
		}
        protected override sealed void ChangeDMSelection(GridRangeOwned _new)
        {
            selectionsHost.SelectSymbol(_new);
        }
        protected override sealed void ChangeDMSelection(List<GridRangeOwned> _new)
        {
            selectionsHost.SelectSymbols(_new);
        }
		protected override void ChangeSelection(List<GridRangeOwned> _new)
		{
			selection = _new;
		}
        
        #endregion
        /// <summary>
        /// Inf symbols are cells outside column 0; any range touching a later column counts.
        /// </summary>
        public bool HasInfSymbols()
        {
            foreach (GridRangeOwned item in selection)
            {
                if (item.Range.From.Column > 0 || item.Range.To.Column > 0)
                    return true;
            }
            return false;
        }
	}
}
