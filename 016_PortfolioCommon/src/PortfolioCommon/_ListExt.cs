/*
 * Shrinks a list to new_size. Asking it to grow throws, and an equal size returns at once.
 */
using System.Collections.Generic;
using System;

namespace PortfolioCommon
{
	public static class _ListExt
	{
		public static void ReduceSize<T>( this List<T> _this, int new_size)
		{
			if (_this.Count < new_size)
				throw new System.InvalidOperationException(string.Format("List<T>.Count = {0}, new_size = {1}", _this.Count, new_size));
			if( _this.Count == new_size )
				return;


			// Count 5 and new_size 2 removes three items starting at index 2.
			if( 0 == new_size )
				_this.Clear();
			else
				_this.RemoveRange(new_size, _this.Count - new_size);
		}

	}
}
