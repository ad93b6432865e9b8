/*
 * Owner-drawn ComboBox that shows CheckComboBoxItem entries as check boxes. Selecting such an item
 * flips its CheckState and raises CheckStateChanged with the item as sender. Other items are drawn
 * as plain black text.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel.Design;


namespace PortfolioCommon.dialogs.controls
{
	public class CheckComboBox : ComboBox
	{
		public event EventHandler CheckStateChanged;

		public CheckComboBox()
		{
			// Owner drawing is needed for DrawItem to fire at all.
			DrawMode = DrawMode.OwnerDrawFixed;
			DrawItem += new DrawItemEventHandler(OnDrawItem);
			SelectedIndexChanged += new EventHandler(OnSelectedIndexChanged);
		}

		void OnSelectedIndexChanged(object sender, EventArgs e)
		{
			// Only a CheckComboBoxItem flips its state; other items or no selection are ignored.
			CheckComboBoxItem selected_item = SelectedItem as CheckComboBoxItem;
			if (selected_item == null)
				return;
			selected_item.CheckState = !selected_item.CheckState;
			if (CheckStateChanged != null)
				CheckStateChanged(selected_item, e);
		}

		/// <summary>
		/// Moves the rectangle right by one check box glyph and narrows it by the same amount; a
		/// 13-wide glyph turns X 0, width 100 into X 13, width 87.
		/// </summary>
		Rectangle TextRectangle(Rectangle textRectangleValue)
		{
			using (Graphics g = this.CreateGraphics())
			{
				textRectangleValue.X = textRectangleValue.X + CheckBoxRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal).Width;
				textRectangleValue.Y = textRectangleValue.Y;
				textRectangleValue.Width = textRectangleValue.Width - CheckBoxRenderer.GetGlyphSize(g, System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal).Width;
				textRectangleValue.Height = textRectangleValue.Height;
			}
			return textRectangleValue;
		}

		private void OnDrawItem(object sender, DrawItemEventArgs e)
		{
			// Index -1 means there is no item to draw.
			if (e.Index == -1)
				return;

			// Every item gets a white background, so no selection highlight is painted.
			e.Graphics.FillRectangle(Brushes.White, e.Bounds);

			if (Items[e.Index] is CheckComboBoxItem == false)
			{
				e.Graphics.DrawString(Items[e.Index].ToString(), Font, Brushes.Black, new Point(e.Bounds.X, e.Bounds.Y));
				return;
			}

			CheckComboBoxItem item;
			item = (CheckComboBoxItem)Items[e.Index];
			// Draws the check box in visual styles when the application uses them.
			CheckBoxRenderer.RenderMatchingApplicationState = true;
			CheckBoxRenderer.DrawCheckBox(e.Graphics,
			new Point(e.Bounds.X, e.Bounds.Y), TextRectangle(e.Bounds),
			item.Text, Font,
			TextFormatFlags.Default,
			(e.State & DrawItemState.Focus) != 0,
			item.CheckState ? System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal :
			System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal);
		}
	}
}
