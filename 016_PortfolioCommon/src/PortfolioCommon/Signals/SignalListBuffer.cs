/*
 * Moves a signal list through the Windows Forms clipboard under a private format name. The object
 * is stored as given and returned as object, leaving the cast to the caller.
 */
using System;
using System.Data;

using PMAdapterInterface.portfolio;
using PMAdapterInterface.signals;

namespace PortfolioCommon.Signals
{
	public sealed class SignalListBuffer
	{
		// идентификатор для копирования/вставки 
		static string signals_list_format_string = "MCPortfolio SignalList Clipboard Format Name 1.0";

		#region Methods

		public static void SaveRawDataToClipboard(object signal_list)
		{
			System.Windows.Forms.Clipboard.SetData(signals_list_format_string, signal_list);
		}

		/// <summary>
		/// Any exception from clipboard access is reported as false.
		/// </summary>
		public static bool IsMeInClipboard()
		{
			bool result = false;
			try
			{
				result = System.Windows.Forms.Clipboard.ContainsData(signals_list_format_string);
			}
			catch (Exception)
			{
			}

			return result;
		}

		public static object RestoreRawDataFromClipBoard()
		{
			return System.Windows.Forms.Clipboard.GetData(signals_list_format_string);
		}

		#endregion

		#region Construction

		public SignalListBuffer(){}

		#endregion
	}
}
