/*
 * Colors a DataGridView text cell per row. Two delegates each map the row's bound data item to a
 * Color. Each time the grid asks for the cell's formatted value, their results are written into
 * the cell style before base formatting runs. A delegate that returns Color.Empty leaves that
 * color as it was.
 */
using System;
using System.Drawing;
using System.Windows.Forms;


namespace ZendeDor.TradeManager.Binding.DataGridCustoms
{
    internal delegate Color TColorForItem(object item);

    internal class MyColoredDataGridViewTextBoxCell : DataGridViewTextBoxCell
    {
        public TColorForItem BGExtractor { get; set; }
        public TColorForItem FGExtractor { get; set; }

        /// <summary>
        /// The grid creates cells for new rows by cloning the column's template, and base.Clone
        /// copies only the base cell's settings; copying both delegates here keeps the coloring on
        /// every cloned cell.
        /// </summary>
        public override object Clone()
        {
            MyColoredDataGridViewTextBoxCell clone = (MyColoredDataGridViewTextBoxCell)base.Clone();
            clone.BGExtractor = BGExtractor;
            clone.FGExtractor = FGExtractor;
            return clone;
        }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, System.ComponentModel.TypeConverter valueTypeConverter, System.ComponentModel.TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            // The row's own cell is looked up by column index and row index to reach its OwningRow
            // and the row's DataBoundItem that both extractors receive.
            DataGridViewCell cell = DataGridView[OwningColumn.Index, rowIndex];

            try
            {
                if (null != this.BGExtractor)
                {
                    Color bg = this.BGExtractor(cell.OwningRow.DataBoundItem);
                    if (Color.Empty != bg)
                        cellStyle.BackColor = bg;
                }

                if (null != this.FGExtractor)
                {
                    Color fg = this.FGExtractor(cell.OwningRow.DataBoundItem);
                    if (Color.Empty != fg)
                        cellStyle.ForeColor = fg;
                }
            }
            catch (SystemException){}

            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }
    }
}
