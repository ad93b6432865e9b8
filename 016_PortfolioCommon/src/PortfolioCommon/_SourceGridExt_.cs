/*
 * Builds a bitmap twice the image width plus the width of the text, measured in the cell view's
 * drawing font. The image is drawn vertically centred at its left edge, and the bitmap becomes the
 * cell's image.
 */
using SourceGrid.Cells;
using System.Windows.Forms;
using System.Drawing;

namespace PortfolioCommon
{
	public static class _SourceGridExt_
	{
		public static void SetImageAndText(this ICell _this, Image _img, string _txt, Font txt_fnt)
		{
			Size txt_sz = TextRenderer.MeasureText(_txt, _this.View.GetDrawingFont(_this.Grid));
			// The bitmap height is the taller of the image and the text.
			int img_and_txt_h = _img.Height > txt_sz.Height ? _img.Height : txt_sz.Height;
			Bitmap img_txt = new Bitmap(txt_sz.Width + _img.Width * 2, img_and_txt_h);
			Graphics gr = Graphics.FromImage(img_txt);
			// Text 20 high and an image 16 high put the image at y = (20 - 16) / 2 = 2.
			gr.DrawImageUnscaledAndClipped(_img, new Rectangle(new Point(0, (img_and_txt_h - _img.Height) / 2), _img.Size));
			_this.Image = img_txt;
		}
	}
}
