/*
 * Holds one potential-loss value per mode (Absolute or Relative), indexed by the enum's integer
 * value, plus the mode currently chosen.
 */
using System;
namespace PMAdapterInterface.portfolio
{
	[Serializable]
	public class PotentialLossRules
	{
		public enum EPotLossPerCntrctMode
		{
			Absolute, Relative
		}
		public EPotLossPerCntrctMode Current;

		/// <summary>
		/// Sized from the enum's member count, so there is one slot per mode, each starting at
		/// zero.
		/// </summary>
		readonly double[] Values = new double[Enum.GetValues(typeof(EPotLossPerCntrctMode)).Length];

		public double GetValue(EPotLossPerCntrctMode _mode)
		{
			return this.Values[(int)_mode];
		}
		public void SetValue(EPotLossPerCntrctMode _mode, double _value)
		{
			Values[(int)_mode] = _value;
		}

		public void Assign(PotentialLossRules _other)
		{
			for (int i = 0; i < Values.Length; ++i)
				Values[i] = _other.Values[i];

			Current = _other.Current;
		}
	}
}
