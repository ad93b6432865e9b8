/*
 * Value type holding a From/To date pair. Assign always copies From, but copies To only when
 * anchor_to_date is true.
 */
using System;

namespace PMAdapterInterface.portfolio
{
	[Serializable]
	public struct SDateInterval
	{
		public DateTime From;
		public DateTime To;

		public SDateInterval(DateTime _from, DateTime _to)
		{
			From = _from;
			To = _to;
		}

		public void Assign(SDateInterval _other)
		{
			Assign(_other, false);
		}
		public void Assign(SDateInterval _other, bool anchor_to_date)
		{
			From = _other.From;
			if (anchor_to_date)
				To = _other.To;
		}
	}
}
